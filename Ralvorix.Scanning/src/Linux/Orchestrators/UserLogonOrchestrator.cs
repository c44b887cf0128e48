/*
 * Collects last-logon records for a Linux scan and records how long the lookup took.
 * GetUserLogonsInfo times GetUsersLogon with an ExecutionChronometer, marks a LastLog section as
 * scanned with its elapsed seconds, and appends it to the caller's list when one is given.
 * GetUsersLogon is a single call to GetUsersWithLastLog with no fallback source.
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
    public class UserLogonOrchestrator : IUserLogonOrchestrator
    {
        private readonly IUserLogonCommands _userLogonCommands;

        public UserLogonOrchestrator(IUserLogonCommands userLogonCommands)
        {
            _userLogonCommands = userLogonCommands ?? throw new ArgumentNullException(nameof(userLogonCommands));
        }

        public List<LinuxUserLogon> GetUserLogonsInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting user logons...");

            // The LastLog section is created with the Extended wait time type, unlike the sound
            // card section.
            var linuxSectionInfo = new LinuxSectionInfo(LinuxSection.LastLog, Service.Domain.Enums.WaitTimeType.Extended);
            var chronometer = new ExecutionChronometer();
            var usersLogon = chronometer.MeasureExecutionDuration(() => GetUsersLogon(dataSource));

            linuxSectionInfo.SectionScanned = true;
            linuxSectionInfo.SectionScanTime = chronometer.GetElapsedTimeInSeconds();
            // A null list skips the record, but the logons are still returned.
            sectionInfos?.Add(linuxSectionInfo);

            return usersLogon;
        }

        private List<LinuxUserLogon> GetUsersLogon(IDataSource ds)
        {
            return _userLogonCommands.GetUsersWithLastLog(ds);
        }
    }
}
