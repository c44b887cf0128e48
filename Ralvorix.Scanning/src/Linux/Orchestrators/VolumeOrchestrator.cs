/*
 * Collects Linux LVM volume group data and HAL volume data through the injected command source,
 * timing each scan and recording it as a section entry. Each public entry point runs its private
 * worker inside a chronometer, marks the section scanned with the elapsed seconds, and appends it
 * to the caller's list when one is given. Volume groups are fetched first. Logical and physical
 * volumes are fetched only when groups exist, and are then attached to groups by matching volume
 * group name. HAL volumes are listed by name, and each property is queried with a separate
 * command.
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
    public class VolumeOrchestrator : IVolumeOrchestrator
    {
        private readonly IVolumeCommands _volumeCommands;

        public VolumeOrchestrator(IVolumeCommands volumeCommands)
        {
            // Rejects a null command source at construction so every later call can use it without
            // checks.
            _volumeCommands = volumeCommands ?? throw new ArgumentNullException(nameof(volumeCommands));
        }

        public List<LinuxVolumeGroup> GetVolumeGroupsInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.LinuxCore, LogLevel.Verbose, nameof(GetVolumeGroupsInfo));

            var sectionInfo = new LinuxSectionInfo(LinuxSection.LogicalVolumeManagerLinux);
            var chronometer = new ExecutionChronometer();

            // The lambda passes one argument, so it calls the private one-parameter overload
            // rather than this method itself.
            List<LinuxVolumeGroup> volumeGroups = chronometer.MeasureExecutionDuration(() => GetVolumeGroupsInfo(dataSource));

            sectionInfo.SectionScanned = true;
            sectionInfo.SectionScanTime = chronometer.GetElapsedTimeInSeconds();
            // With a null list the timing entry is dropped, but the volume groups are still
            // returned.
            sectionInfos?.Add(sectionInfo);

            return volumeGroups;
        }

        private List<LinuxVolumeGroup> GetVolumeGroupsInfo(IDataSource dataSource)
        {
            var volumeGroups = _volumeCommands.GetVolumeGroupsWithVgs(dataSource);
            // When vgs yields null or an empty list, lvs and pvs are never run and that same value
            // is returned unchanged.
            if (!volumeGroups.IsNullOrEmpty())
            {
                var logicalVolumes = _volumeCommands.GetLogicalVolumesWithLvs(dataSource);
                var physicalVolumes = _volumeCommands.GetPhysicalVolumesWithPvs(dataSource);

                foreach (var volumeGroup in volumeGroups)
                {
                    // Matching uses exact, case-sensitive string equality, and each group gets a
                    // fresh list. A logical or physical volume whose group name matches no group
                    // is attached nowhere.
                    volumeGroup.LogicalVolumes = logicalVolumes
                        .Where(lv => lv.VolumeGroupName == volumeGroup.Name)
                        .ToList();
                    volumeGroup.PhysicalVolumes = physicalVolumes
                        .Where(pv => pv.VolumeGroupName == volumeGroup.Name)
                        .ToList();
                }
            }

            return volumeGroups;
        }

        public List<LinuxVolume> GetVolumesInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.LinuxCore, LogLevel.Verbose, nameof(GetVolumesInfo));

            var sectionInfo = new LinuxSectionInfo(LinuxSection.VolumeLinux);
            var chronometer = new ExecutionChronometer();

            List<LinuxVolume> volumes = chronometer.MeasureExecutionDuration(() => GetVolumesInfo(dataSource));

            sectionInfo.SectionScanned = true;
            sectionInfo.SectionScanTime = chronometer.GetElapsedTimeInSeconds();
            sectionInfos?.Add(sectionInfo);

            return volumes;
        }

        private List<LinuxVolume> GetVolumesInfo(IDataSource dataSource)
        {
            var volumes = new List<LinuxVolume>();
            // When HAL is unavailable the result is an empty list, never null.
            if (_volumeCommands.IsHalAvailable(dataSource))
            {
                volumes = GetVolumesWithHal(dataSource);
            }
            return volumes;
        }

        public List<LinuxVolume> GetVolumesWithHal(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.LinuxCore, LogLevel.Verbose, nameof(GetVolumesWithHal));

            var volumeNames = _volumeCommands.GetVolumeNamesWithHalFindByProperty(dataSource);

            var volumes = new List<LinuxVolume>();
            foreach (var volumeName in volumeNames)
            {
                var volume = new LinuxVolume
                {
                    Type = _volumeCommands.GetTypeWithHalGetProperty(dataSource, volumeName),
                    Size = _volumeCommands.GetSizeWithHalGetProperty(dataSource, volumeName),
                    Mounted = _volumeCommands.GetMountedWithHalGetProperty(dataSource, volumeName)
                };
                // Only the exact lowercase string "true" counts as mounted. Otherwise Path and
                // MountPoint stay unset and no command is run for them.
                if (volume.Mounted == "true")
                {
                    volume.Path = _volumeCommands.GetPathWithHalGetProperty(dataSource, volumeName);
                    volume.MountPoint = _volumeCommands.GetMountPointWithHalGetProperty(dataSource, volumeName);
                }
                // The label is queried for every volume, mounted or not.
                volume.Label = _volumeCommands.GetLabelWithHalGetProperty(dataSource, volumeName);
                volumes.Add(volume);
            }

            return volumes;
        }
    }
}
