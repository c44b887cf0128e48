/*
 * Declares volume readers of two kinds. The lvs, pvs and vgs readers return logical volume,
 * physical volume and volume group lists. The HAL members work per volume: IsHalAvailable returns
 * a bool, the find-by-property call returns volume names, and six getters each take one name and
 * return one property as a string.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface IVolumeCommands
    {
        List<LinuxLogicalVolume> GetLogicalVolumesWithLvs(IDataSource dataSource);
        List<LinuxPhysicalVolume> GetPhysicalVolumesWithPvs(IDataSource dataSource);
        List<LinuxVolumeGroup> GetVolumeGroupsWithVgs(IDataSource dataSource);
        bool IsHalAvailable(IDataSource dataSource);
        List<string> GetVolumeNamesWithHalFindByProperty(IDataSource dataSource);
        string GetTypeWithHalGetProperty(IDataSource dataSource, string volumeName);
        string GetSizeWithHalGetProperty(IDataSource dataSource, string volumeName);
        string GetMountedWithHalGetProperty(IDataSource dataSource, string volumeName);
        string GetPathWithHalGetProperty(IDataSource dataSource, string volumeName);
        string GetMountPointWithHalGetProperty(IDataSource dataSource, string volumeName);
        string GetLabelWithHalGetProperty(IDataSource dataSource, string volumeName);
    }
}
