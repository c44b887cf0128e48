/*
 * Declares optical-drive readers of two kinds. Four methods each return a full LinuxOpticalDrive
 * list. The HAL members work one drive at a time: IsHalAvailable returns a bool, the
 * find-by-property call returns drive names, and each property getter takes one of those names and
 * returns a single string.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface IOpticalDriveCommands
    {
        List<LinuxOpticalDrive> GetOpticalDrivesWithHwinfo(IDataSource dataSource);
        List<LinuxOpticalDrive> GetOpticalDrivesWithSbinHwinfo(IDataSource dataSource);
        List<LinuxOpticalDrive> GetOpticalDrivesWithLshw(IDataSource dataSource);
        List<LinuxOpticalDrive> GetOpticalDrivesWithUdevadm(IDataSource dataSource);
        /// <summary>
        /// Takes a device path and returns its mount point as a string. It is separate from the HAL
        /// mount getter below.
        /// </summary>
        string GetMountPointForDevice(IDataSource dataSource, string devicePath);
        bool IsHalAvailable(IDataSource dataSource);
        List<string> GetOpticalDriveNamesWithHalFindByProperty(IDataSource dataSource);
        string GetVendorWithHalGetProperty(IDataSource dataSource, string driveName);
        string GetProductWithHalGetProperty(IDataSource dataSource, string driveName);
        string GetPathWithHalGetProperty(IDataSource dataSource, string driveName);
        string GetBusWithHalGetProperty(IDataSource dataSource, string driveName);
        string GetMountWithHalGetProperty(IDataSource dataSource, string driveName);
    }
}
