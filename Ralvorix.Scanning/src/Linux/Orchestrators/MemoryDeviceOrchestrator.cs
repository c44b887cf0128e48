/*
 * Reads the installed memory devices of a host from SMBIOS data and records the read as a timed
 * MemoryDevice section. GetMemoryDevicesInfo wraps GetMemoryDevices in a chronometer.
 * GetMemoryDevices sends the whole SMBIOS settings object to the smbios-based command on Solaris
 * and to the dmidecode-based command on other hosts.
 */
using System;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DataSource;
using System.Collections.Generic;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    public class MemoryDeviceOrchestrator : IMemoryDeviceOrchestrator
    {
        private readonly IMemoryDeviceCommands _memoryDeviceCommands;

        public MemoryDeviceOrchestrator(IMemoryDeviceCommands memoryDeviceCommands)
        {
            _memoryDeviceCommands = memoryDeviceCommands ?? throw new ArgumentNullException(nameof(memoryDeviceCommands));
        }

        public List<LinuxMemoryDevice> GetMemoryDevicesInfo(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Verbose, $"GetMemoryDevicesInfo");

            // Missing SMBIOS settings give an empty list rather than null, and no section record
            // is added.
            if (smbiosCommandsInfo == null)
            {
                return new List<LinuxMemoryDevice>();
            }

            var sectionInfo = new LinuxSectionInfo(LinuxSection.MemoryDevice);

            var executionChronometer = new ExecutionChronometer();

            var memoryDevicesInfo = executionChronometer.MeasureExecutionDuration(() => GetMemoryDevices(dataSource, isSolaris, smbiosCommandsInfo));

            sectionInfo.SectionScanned = true;
            sectionInfo.SectionScanTime = executionChronometer.GetElapsedTimeInSeconds();
            // The section counts as scanned even if no device was found. A null sectionInfos only
            // skips the record.
            sectionInfos?.Add(sectionInfo);

            return memoryDevicesInfo;
        }

        private List<LinuxMemoryDevice> GetMemoryDevices(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo)
        {
            List<LinuxMemoryDevice> linuxMemoryDevices;

            // Unlike the controller lookup, the full settings object is passed, so the command
            // object chooses the path and sudo use itself.
            if (isSolaris)
            {
                linuxMemoryDevices = _memoryDeviceCommands.GetMemoryDeviceWithSmbios(dataSource, smbiosCommandsInfo);
            }
            else
            {
                linuxMemoryDevices = _memoryDeviceCommands.GetMemoryDeviceWithDmidecode(dataSource, smbiosCommandsInfo);
            }

            return linuxMemoryDevices;
        }
    }
}
