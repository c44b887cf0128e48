/*
 * Declares one entry point that takes the data source, a Solaris flag, prepared SmbiosCommandsInfo
 * and the section info list. It returns one LinuxBaseboard.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface IBaseboardOrchestrator
    {
        LinuxBaseboard GetBaseBoardInfo(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo, List<LinuxSectionInfo> sectionInfos);
    }
}
