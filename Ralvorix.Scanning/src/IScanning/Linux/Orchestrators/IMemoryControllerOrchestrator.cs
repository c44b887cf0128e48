/*
 * Declares one entry point for the memory controller that takes a Solaris flag, prepared
 * SmbiosCommandsInfo and section info. It returns one LinuxMemoryController.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface IMemoryControllerOrchestrator
    {
        LinuxMemoryController GetMemoryControllerInfo(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo, List<LinuxSectionInfo> sectionInfos);
    }
}
