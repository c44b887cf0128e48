/*
 * Builds a host's optical drive inventory by trying hwinfo, hwinfo under sbin, lshw, udevadm and
 * finally HAL. Each source runs only while nothing has been found. Afterwards it fills in mount
 * points that the winning source left empty. GetOpticalDrivesInfo times this and appends an
 * OpticalDrive section record. For HAL, this class assembles each drive from per-property queries;
 * the other sources are parsed by the injected command object.
 */
using System;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.ELinq;
using System.Collections.Generic;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    public class OpticalDriveOrchestrator : IOpticalDriveOrchestrator
    {
        private readonly IOpticalDriveCommands _opticalDriveCommands;

        public OpticalDriveOrchestrator(IOpticalDriveCommands opticalDriveCommands)
        {
            _opticalDriveCommands = opticalDriveCommands ?? throw new ArgumentNullException(nameof(opticalDriveCommands));
        }

        public List<LinuxOpticalDrive> GetOpticalDrivesInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Verbose, $"GetOpticalDrivesInfo");

            var sectionInfo = new LinuxSectionInfo(LinuxSection.OpticalDrive);

            var executionChronometer = new ExecutionChronometer();

            var opticalDrivesInfo = executionChronometer.MeasureExecutionDuration(() => GetOpticalDrives(dataSource));

            sectionInfo.SectionScanned = true;
            sectionInfo.SectionScanTime = executionChronometer.GetElapsedTimeInSeconds();
            sectionInfos?.Add(sectionInfo);

            return opticalDrivesInfo;
        }

        private List<LinuxOpticalDrive> GetOpticalDrives(IDataSource dataSource)
        {
            var opticalDrives = _opticalDriveCommands.GetOpticalDrivesWithHwinfo(dataSource);

            if (opticalDrives.IsNullOrEmpty())
            {
                opticalDrives = _opticalDriveCommands.GetOpticalDrivesWithSbinHwinfo(dataSource);
            }

            if (opticalDrives.IsNullOrEmpty())
            {
                opticalDrives = _opticalDriveCommands.GetOpticalDrivesWithLshw(dataSource);
            }

            if (opticalDrives.IsNullOrEmpty())
            {
                opticalDrives = _opticalDriveCommands.GetOpticalDrivesWithUdevadm(dataSource);
            }

            // HAL runs only when IsHalAvailable reports it on the host; otherwise the result stays
            // whatever udevadm returned.
            if (opticalDrives.IsNullOrEmpty() && _opticalDriveCommands.IsHalAvailable(dataSource))
            {
                opticalDrives = GetOpticalDrivesWithHal(dataSource);
            }

            // Mount lookup runs after the chain, so drives from any source can receive a mount
            // point.
            ObtainMountPoints(dataSource, opticalDrives);

            return opticalDrives;
        }

        private void ObtainMountPoints(IDataSource dataSource, List<LinuxOpticalDrive> opticalDrives)
        {
            // A null or empty list is left as it is.
            if (opticalDrives.IsNullOrEmpty()) { return; }
            foreach (var opticalDrive in opticalDrives)
            {
                // Drives that already have a mount, or have no path to look it up by, are skipped.
                if (string.IsNullOrEmpty(opticalDrive.Mount) && !string.IsNullOrEmpty(opticalDrive.Path))
                {
                    // The device path is the first token of Path when split on comma, space or
                    // opening parenthesis. For example, "/dev/sr0 (scsi)" gives "/dev/sr0".
                    var devicePath = opticalDrive.Path.Split(new[] { ',', ' ', '(' }, System.StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                    opticalDrive.Mount = _opticalDriveCommands.GetMountPointForDevice(dataSource, devicePath);
                }
            }
        }

        /// <summary>
        /// Finds drive names with a HAL property search, then runs five property queries per drive.
        /// The drive name itself is stored as Bus, while the bus property goes to BusType. No names
        /// yields an empty list.
        /// </summary>
        public List<LinuxOpticalDrive> GetOpticalDrivesWithHal(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Verbose, $"GetOpticalDrivesWithHal");

            var opticalDriveNames = _opticalDriveCommands.GetOpticalDriveNamesWithHalFindByProperty(dataSource);

            var opticalDrives = new List<LinuxOpticalDrive>();
            foreach (var dnames in opticalDriveNames)
            {
                LinuxOpticalDrive ethernetCard = new LinuxOpticalDrive();
                ethernetCard.Vendor = _opticalDriveCommands.GetVendorWithHalGetProperty(dataSource, dnames);

                ethernetCard.Path = _opticalDriveCommands.GetPathWithHalGetProperty(dataSource, dnames);

                ethernetCard.Product = _opticalDriveCommands.GetProductWithHalGetProperty(dataSource, dnames);

                ethernetCard.Bus = dnames;

                ethernetCard.BusType = _opticalDriveCommands.GetBusWithHalGetProperty(dataSource, dnames);

                ethernetCard.Mount = _opticalDriveCommands.GetMountWithHalGetProperty(dataSource, dnames);

                opticalDrives.Add(ethernetCard);
            }
            return opticalDrives;
        }
    }
}
