/*
 * Reads memory controller data from the SMBIOS tables of one scanned host and records how long the
 * read took. GetMemoryControllerInfo times GetMemoryController, which uses the smbios tool on
 * Solaris and dmidecode on other hosts. It then appends a MemoryController section record to the
 * caller's list. The injected command object runs the command and parses its output.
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
    public class MemoryControllerOrchestrator : IMemoryControllerOrchestrator
    {
        private readonly IMemoryControllerCommands _memoryControllerCommands;

        public MemoryControllerOrchestrator(IMemoryControllerCommands memoryControllerCommands)
        {
            // A missing command object fails at construction rather than during the first scan.
            _memoryControllerCommands = memoryControllerCommands ?? throw new ArgumentNullException(nameof(memoryControllerCommands));
        }

        public LinuxMemoryController GetMemoryControllerInfo(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Verbose, $"GetMemoryControllerInfo");

            // Without SMBIOS command settings no tool path is known, so the method returns null
            // and adds no section record.
            if (smbiosCommandsInfo == null)
            {
                return null;
            }

            var sectionInfo = new LinuxSectionInfo(LinuxSection.MemoryController);

            var executionChronometer = new ExecutionChronometer();

            var memoryControllerInfo = executionChronometer.MeasureExecutionDuration(() => GetMemoryController(dataSource, isSolaris, smbiosCommandsInfo));

            sectionInfo.SectionScanned = true;
            sectionInfo.SectionScanTime = executionChronometer.GetElapsedTimeInSeconds();
            // The section is marked scanned and timed whatever the controller result is. A null
            // sectionInfos only skips the record; the result is still returned.
            sectionInfos?.Add(sectionInfo);

            return memoryControllerInfo;
        }

        private LinuxMemoryController GetMemoryController(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo)
        {
            LinuxMemoryController linuxMemoryController;

            // Only the tool path differs between the two branches; both pass RunAsSudo through
            // unchanged.
            if (isSolaris)
            {
                linuxMemoryController = _memoryControllerCommands.GetMemoryControllerWithSmbios(dataSource, smbiosCommandsInfo.SmbiosCommandPath, smbiosCommandsInfo.RunAsSudo);
            }
            else
            {
                linuxMemoryController = _memoryControllerCommands.GetMemoryControllerWithDmidecode(dataSource, smbiosCommandsInfo.DmidecodeCommandPath, smbiosCommandsInfo.RunAsSudo);
            }

            return linuxMemoryController;
        }
    }
}
