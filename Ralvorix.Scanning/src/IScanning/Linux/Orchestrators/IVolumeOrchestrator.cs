/*
 * Declares entry points for volume groups and volumes, plus a HAL-based volume reader that takes
 * no section info list.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface IVolumeOrchestrator
    {
        List<LinuxVolumeGroup> GetVolumeGroupsInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos);
        List<LinuxVolume> GetVolumesInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos);
        List<LinuxVolume> GetVolumesWithHal(IDataSource dataSource);
    }
}
