/*
 * Declares one entry point for memory devices that takes a Solaris flag, prepared
 * SmbiosCommandsInfo and section info. It returns a LinuxMemoryDevice list.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface IMemoryDeviceOrchestrator
    {
        List<LinuxMemoryDevice> GetMemoryDevicesInfo(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo, List<LinuxSectionInfo> sectionInfos);
    }
}
