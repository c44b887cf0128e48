/*
 * Declares one entry point for the BIOS that takes Solaris and AIX flags, prepared
 * SmbiosCommandsInfo and the section info list. It returns one LinuxBios.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface IBiosOrchestrator
    {
        LinuxBios GetBiosInfo(IDataSource dataSource, bool isSolaris, bool isAix, SmbiosCommandsInfo smbiosCommandsInfo, List<LinuxSectionInfo> sectionInfos);
    }
}
