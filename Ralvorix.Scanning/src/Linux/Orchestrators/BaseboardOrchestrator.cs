/*
 * Collects baseboard data by running either the SMBIOS command (when isSolaris is true) or
 * dmidecode, with the actual run handed to the injected command object. The public entry point
 * times that call and, when a section list is given, adds a Baseboard section entry marked as
 * scanned with its duration in seconds.
 */
using System;
using System.Collections.Generic;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    public class BaseboardOrchestrator : IBaseboardOrchestrator
    {
        private readonly IBaseboardCommands _baseboardCommands;

        public BaseboardOrchestrator(IBaseboardCommands baseboardCommands)
        {
            // Fails at construction on a null dependency, so later calls can use the field without
            // checks.
            _baseboardCommands = baseboardCommands ?? throw new ArgumentNullException(nameof(baseboardCommands));
        }

        public LinuxBaseboard GetBaseBoardInfo(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.BaseboardInfo, LogLevel.Notice, "STARTING GETTING BASEBOARD INFO", LoggingType.File);
            // Returns null before timing starts, so no section entry is recorded when the command
            // info is missing.
            if (smbiosCommandsInfo == null)
            {
                return null;
            }

            var linuxSectionInfo = new LinuxSectionInfo(LinuxSection.Baseboard);
            var executionChronometer = new ExecutionChronometer();
            var result = executionChronometer.MeasureExecutionDuration(() => GetBaseBoardInfo(dataSource, isSolaris, smbiosCommandsInfo));
            // Reached only if the timed call does not throw; an exception skips recording the
            // section.
            linuxSectionInfo.SectionScanned = true;
            linuxSectionInfo.SectionScanTime = executionChronometer.GetElapsedTimeInSeconds();
            sectionInfos?.Add(linuxSectionInfo);
            return result;
        }

        private LinuxBaseboard GetBaseBoardInfo(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo)
        {
            LinuxBaseboard baseboardInfo;
            // isSolaris picks both the command and its path field; RunAsSudo is passed through
            // either way.
            if (isSolaris)
            {
                baseboardInfo = _baseboardCommands.GetBaseBoardWithSmbios(dataSource, smbiosCommandsInfo.SmbiosCommandPath, smbiosCommandsInfo.RunAsSudo);
            }
            else
            {
                baseboardInfo = _baseboardCommands.GetBaseBoardWithDmidecode(dataSource, smbiosCommandsInfo.DmidecodeCommandPath, smbiosCommandsInfo.RunAsSudo);
            }
            return baseboardInfo;
        }
    }
}
