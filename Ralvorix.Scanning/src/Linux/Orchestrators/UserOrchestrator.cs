/*
 * Collects local user accounts for a Linux scan and records how long the lookup took under the
 * Users section. GetUsersInfo times GetUsers and appends a scanned LinuxSectionInfo when a list is
 * passed. GetUsers first reads a UID minimum and maximum and then passes them to
 * GetUsersWithCatPasswd, so the range call must come first.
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
    public class UserOrchestrator : IUserOrchestrator
    {
        private readonly IUserCommands _userCommands;

        public UserOrchestrator(IUserCommands userCommands)
        {
            _userCommands = userCommands ?? throw new ArgumentNullException(nameof(userCommands));
        }

        public List<LinuxUser> GetUsersInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting users...");

            // The Users section uses the Extended wait time type, like the LastLog section.
            var linuxSectionInfo = new LinuxSectionInfo(LinuxSection.Users, Service.Domain.Enums.WaitTimeType.Extended);
            var chronometer = new ExecutionChronometer();
            var users = chronometer.MeasureExecutionDuration(() => GetUsers(dataSource));

            linuxSectionInfo.SectionScanned = true;
            linuxSectionInfo.SectionScanTime = chronometer.GetElapsedTimeInSeconds();
            // A null list skips the record without affecting the returned users.
            sectionInfos?.Add(linuxSectionInfo);

            return users;
        }

        private List<LinuxUser> GetUsers(IDataSource ds)
        {
            // The range is read on every scan and handed unchanged to the next command.
            var uidMinMax = _userCommands.GetUserUidMinMax(ds);

            return _userCommands.GetUsersWithCatPasswd(ds, uidMinMax);
        }
    }
}
