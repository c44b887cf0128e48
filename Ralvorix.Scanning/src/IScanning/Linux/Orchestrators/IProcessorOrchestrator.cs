/*
 * Declares two entry points. The first returns physical processors and takes an AIX flag. The
 * second returns processors from SMBIOS data and takes a Solaris flag and prepared
 * SmbiosCommandsInfo.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface IProcessorOrchestrator
    {
        List<LinuxPhysicalProcessor> GetPhysicalProcessorsInfo(IDataSource dataSource, bool isAix, List<LinuxSectionInfo> sectionInfos);
        List<LinuxProcessor> GetProcessorsInfo(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo, List<LinuxSectionInfo> sectionInfos);
    }
}
