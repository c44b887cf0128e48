/*
 * Declares entry points for logical and physical disks, plus DeduplicateRecords.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface IHardDiskOrchestrator
    {
        List<LinuxHardDisk> GetHardDisksInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos);
        /// <summary>
        /// Takes and returns a LinuxHardDisk list without any data source, so it can only work on
        /// records already read.
        /// </summary>
        List<LinuxHardDisk> DeduplicateRecords(List<LinuxHardDisk> diskList);
        List<LinuxPhysicalHardDisk> GetPhysicalHardDisksInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos);
    }
}
