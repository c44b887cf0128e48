/*
 * Declares how SmbiosCommandsInfo is built for a data source from Solaris and sudo flags. The
 * hardware orchestrators take the SmbiosCommandsInfo it returns. Two more methods return the
 * SMBIOS and dmidecode paths as strings.
 */
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators.Common
{
    public interface ISmbiosCommandsOrchestrator
    {
        SmbiosCommandsInfo GetSmbiosCommandInfo(IDataSource dataSource, bool isSolaris, bool isSudoAvailable);
        string GetSmbiosCommandPath(IDataSource dataSource);
        string GetDmidecodeCommandPath(IDataSource dataSource);
    }
}
