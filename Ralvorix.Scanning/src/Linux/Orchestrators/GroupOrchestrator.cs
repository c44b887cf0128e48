/*
 * Reads the host's groups through one command and records the scan as a timed section. Unlike the
 * other sections, its section entry is created with an explicit ten-minute wait-time type. The
 * result is returned unchanged, with no fallback source.
 */
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DataSource;
using System;
using System.Collections.Generic;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    /// <summary>
    /// Implementer for IGroupOrchestrator
    /// </summary>
    public class GroupOrchestrator : IGroupOrchestrator
    {
        /// <summary>
        /// Performs the group file read; the constructor rejects null.
        /// </summary>
        private readonly IGroupCommands _groupCommands;

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupOrchestrator"/> class.
        /// </summary>
        /// <param name="groupCommands">group commands implementer</param>
        public GroupOrchestrator(IGroupCommands groupCommands)
        {
            _groupCommands = groupCommands ?? throw new ArgumentNullException(nameof(groupCommands));
        }

        /// <inheritdoc />
        public List<LinuxGroup> GetGroupsInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.Supplemental, LogLevel.Low, "Linux Groups orchestrator", LoggingType.ReportOnly);

            // The only section here given Timeout_10_Minutes; the others use the LinuxSectionInfo
            // constructor's default.
            var groupSectionInfo = new LinuxSectionInfo(LinuxSection.Group, WaitTimeType.Timeout_10_Minutes);
            var chronometer = new ExecutionChronometer();
            var scannedGroups = chronometer.MeasureExecutionDuration(() => GetGroupsInfoInternal(dataSource));

            // Set true whether or not any group was returned.
            groupSectionInfo.SectionScanned = true;
            groupSectionInfo.SectionScanTime = chronometer.GetElapsedTimeInSeconds();
            sectionInfos?.Add(groupSectionInfo);

            return scannedGroups;
        }

        private List<LinuxGroup> GetGroupsInfoInternal(IDataSource dataSource)
        {
            // Single source with no fallback; a null or empty result passes straight back to the
            // caller.
            return _groupCommands.GetGroupsWithCatGroup(dataSource);
        }
    }
}
