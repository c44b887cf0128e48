/*
 * Declares the optical-drive entry point and a separate HAL-based reader that needs no section
 * info. Both return LinuxOpticalDrive lists.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface IOpticalDriveOrchestrator
    {
        List<LinuxOpticalDrive> GetOpticalDrivesInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos);
        List<LinuxOpticalDrive> GetOpticalDrivesWithHal(IDataSource dataSource);
    }
}
