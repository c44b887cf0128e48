/*
 * Reads memory modules from SMBIOS data for one host and records the read as a timed MemoryModule
 * section. GetMemoryModulesInfo wraps GetMemoryModules in a chronometer. GetMemoryModules chooses
 * the smbios-based command on Solaris and the dmidecode-based command elsewhere, and hands either
 * one the full settings object.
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
    public class MemoryModuleOrchestrator : IMemoryModuleOrchestrator
    {
        private readonly IMemoryModuleCommands _memoryModuleCommands;

        public MemoryModuleOrchestrator(IMemoryModuleCommands memoryModuleCommands)
        {
            _memoryModuleCommands = memoryModuleCommands ?? throw new ArgumentNullException(nameof(memoryModuleCommands));
        }

        public List<LinuxMemoryModule> GetMemoryModulesInfo(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Verbose, $"GetMemoryModulesInfo");

            // Without SMBIOS settings the result is an empty list and no section record is
            // written.
            if (smbiosCommandsInfo == null)
            {
                return new List<LinuxMemoryModule>();
            }

            var sectionInfo = new LinuxSectionInfo(LinuxSection.MemoryModule);

            var executionChronometer = new ExecutionChronometer();

            var memoryModulesInfo = executionChronometer.MeasureExecutionDuration(() => GetMemoryModules(dataSource, isSolaris, smbiosCommandsInfo));

            sectionInfo.SectionScanned = true;
            sectionInfo.SectionScanTime = executionChronometer.GetElapsedTimeInSeconds();
            // Scan time is recorded even for an empty result. A null sectionInfos skips only the
            // record, not the return value.
            sectionInfos?.Add(sectionInfo);

            return memoryModulesInfo;
        }

        private List<LinuxMemoryModule> GetMemoryModules(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo)
        {
            List<LinuxMemoryModule> linuxMemoryModules;

            // The isSolaris flag alone decides the tool; the settings object is passed on
            // unchanged for the command object to read.
            if (isSolaris)
            {
                linuxMemoryModules = _memoryModuleCommands.GetMemoryModuleWithSmbios(dataSource, smbiosCommandsInfo);
            }
            else
            {
                linuxMemoryModules = _memoryModuleCommands.GetMemoryModuleWithDmidecode(dataSource, smbiosCommandsInfo);
            }

            return linuxMemoryModules;
        }
    }
}
