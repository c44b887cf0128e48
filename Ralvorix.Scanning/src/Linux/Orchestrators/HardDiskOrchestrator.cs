/*
 * Gathers filesystem usage and physical disk data and records each as a separate timed section.
 * Filesystems come from the first of six df/bdf commands that returns a non-empty list, and that
 * list is then deduplicated. Physical disks come from a single lsblk call with no fallback or
 * deduplication. Each public getter adds its section entry to the caller's list, which may be
 * null.
 */
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.ELinq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    /// <summary>
    /// Implementer for IHardDiskOrchestrator
    /// </summary>
    public class HardDiskOrchestrator : IHardDiskOrchestrator
    {
        /// <summary>
        /// Runs every df, bdf and lsblk query; the constructor rejects null.
        /// </summary>
        private readonly IHardDiskCommands _hardDiskCommands;

        /// <summary>
        /// Initializes a new instance of the <see cref="HardDiskOrchestrator"/> class.
        /// </summary>
        /// <param name="hardDiskCommands">hard disk commands implementer</param>
        public HardDiskOrchestrator(IHardDiskCommands hardDiskCommands)
        {
            _hardDiskCommands = hardDiskCommands ?? throw new ArgumentNullException(nameof(hardDiskCommands));
        }

        /// <inheritdoc />
        public List<LinuxHardDisk> GetHardDisksInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.Supplemental, LogLevel.Low, "Linux Hard Disks orchestrator", LoggingType.ReportOnly);

            var hardDiskSectionInfo = new LinuxSectionInfo(LinuxSection.HardDisk);
            var chronometer = new ExecutionChronometer();
            var scannedLinuxHardDisks = chronometer.MeasureExecutionDuration(() => GetHardDisksInfoInternal(dataSource));

            hardDiskSectionInfo.SectionScanned = true;
            hardDiskSectionInfo.SectionScanTime = chronometer.GetElapsedTimeInSeconds();
            sectionInfos?.Add(hardDiskSectionInfo);

            return scannedLinuxHardDisks;
        }

        private List<LinuxHardDisk> GetHardDisksInfoInternal(IDataSource dataSource)
        {
            // Order: DfTk, Dfk, Dfl, DfPk, Dfg, then Bdf; each later command runs only when all
            // earlier ones gave null or an empty list.
            var hardDiskInfos = _hardDiskCommands.GetHardDisksWithDfTk(dataSource);

            if (hardDiskInfos.IsNullOrEmpty())
            {
                hardDiskInfos = _hardDiskCommands.GetHardDisksWithDfk(dataSource);
            }

            if (hardDiskInfos.IsNullOrEmpty())
            {
                hardDiskInfos = _hardDiskCommands.GetHardDisksWithDfl(dataSource);
            }

            if (hardDiskInfos.IsNullOrEmpty())
            {
                hardDiskInfos = _hardDiskCommands.GetHardDisksWithDfPk(dataSource);
            }

            if (hardDiskInfos.IsNullOrEmpty())
            {
                hardDiskInfos = _hardDiskCommands.GetHardDisksWithDfg(dataSource);
            }

            if (hardDiskInfos.IsNullOrEmpty())
            {
                hardDiskInfos = _hardDiskCommands.GetHardDisksWithBdf(dataSource);
            }

            // Deduplicate linux hard disk retrieved from df/bdf.
            if (hardDiskInfos != null)
            {
                // Skipped only for null; an empty list still passes through and comes back empty.
                hardDiskInfos = DeduplicateRecords(hardDiskInfos);
            }

            return hardDiskInfos;
        }

        /// <summary>
        /// Removes duplicated records from the list of filesystems.
        /// </summary>
        /// <param name="diskList">List of filesystems</param>
        /// <returns>The deduplicated list</returns>
        public List<LinuxHardDisk> DeduplicateRecords(List<LinuxHardDisk> diskList)
        {
            // Local disks are all kept first, then one record per name and type group is added
            // unless that record is already in the list.
            var deduplicatedRecords = diskList.Where(hardDisk => hardDisk.IsLocal).ToList();

            // Records whose Name contains "tmpfs" take no part in grouping, but a local one was
            // already kept by the first step and stays.
            var tmpfsDeleted = diskList.Where(hardDisk => !hardDisk.Name.Contains("tmpfs")).ToList();
            // Key joins Name and FileSystemType with an underscore, so "/dev/sda1" with ext4 gives
            // "/dev/sda1_ext4" and any record with the same pair lands in that group.
            var dupeGroups = tmpfsDeleted.GroupBy(i => i.Name + "_" + i.FileSystemType).ToList();
            foreach (var group in dupeGroups)
            {
                // The smallest SizeInBytes wins; OrderBy is stable, so on ties the record listed
                // first is kept. Sizes 500 and 200 pick the 200 record.
                var first = group.OrderBy(i => i.SizeInBytes).First();
                // A local record already kept is not added twice. Example: local A of 500 bytes
                // and non-local B of 200 bytes with the same key give both A and B in the result.
                if (!deduplicatedRecords.Contains(first))
                {
                    deduplicatedRecords.Add(first);
                }
            }

            // Local records come first in input order, then the chosen records in the order their
            // groups first appear.
            return deduplicatedRecords;
        }

        /// <inheritdoc />
        public List<LinuxPhysicalHardDisk> GetPhysicalHardDisksInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.Supplemental, LogLevel.Low, "Linux Physical Hard Disks orchestrator", LoggingType.ReportOnly);

            var physicalDiskSectionInfo = new LinuxSectionInfo(LinuxSection.PhysicalHardDisk);
            var chronometer = new ExecutionChronometer();
            // Timing covers the single lsblk call only.
            var scannedLinuxPhysicalDisks = chronometer.MeasureExecutionDuration(() => GetPhysicalHardDisksInfoInternal(dataSource));

            physicalDiskSectionInfo.SectionScanned = true;
            physicalDiskSectionInfo.SectionScanTime = chronometer.GetElapsedTimeInSeconds();
            sectionInfos?.Add(physicalDiskSectionInfo);

            return scannedLinuxPhysicalDisks;
        }

        private List<LinuxPhysicalHardDisk> GetPhysicalHardDisksInfoInternal(IDataSource dataSource)
        {
            // No fallback or deduplication; the lsblk result is returned as is.
            return _hardDiskCommands.GetPhysicalHardDisksWithLsblk(dataSource);
        }
    }
}
