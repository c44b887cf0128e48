/*
 * Declares seven disk readers, each named for one command variant. Six return LinuxHardDisk lists
 * and share one signature, so a caller can use any of them in place of another. The lsblk reader
 * returns LinuxPhysicalHardDisk records instead.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface IHardDiskCommands
    {
        List<LinuxHardDisk> GetHardDisksWithDfTk(IDataSource dataSource);
        List<LinuxHardDisk> GetHardDisksWithDfk(IDataSource dataSource);
        List<LinuxHardDisk> GetHardDisksWithDfl(IDataSource dataSource);
        List<LinuxHardDisk> GetHardDisksWithDfPk(IDataSource dataSource);
        List<LinuxHardDisk> GetHardDisksWithDfg(IDataSource dataSource);
        List<LinuxHardDisk> GetHardDisksWithBdf(IDataSource dataSource);
        List<LinuxPhysicalHardDisk> GetPhysicalHardDisksWithLsblk(IDataSource dataSource);
    }
}
