/*
 * Reads the host's group list with getent group, which queries the configured group databases and
 * not only /etc/group. It then validates the result and parses it into LinuxGroup entries. Any
 * exception leaves an empty list, logged at Verbose for a LinuxException and at Error otherwise.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Exceptions;

namespace Ralvorix.Scanning.Linux.Commands
{
    public class GroupCommands : IGroupCommands
    {
        private readonly IGroupParser _groupParser;
        private readonly IGroupCommandsValidator _groupCommandsValidator;

        public GroupCommands(IGroupParser groupParser, IGroupCommandsValidator groupCommandsValidator)
        {
            _groupParser = groupParser ?? throw new ArgumentNullException(nameof(groupParser));
            _groupCommandsValidator = groupCommandsValidator;
        }

        public List<LinuxGroup> GetGroupsWithCatGroup(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, "GetGroups start...");

            try
            {
                // The false argument tells RunCommand not to use sudo. Each output line has the
                // form name:password:GID:members.
                var commandResult = dataSource.RunCommand("getent group", false);

                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, $"Result: {commandResult.Output}");

                // Validation has to come before parsing, so that a failed command ends in one of
                // the catch paths and yields an empty list instead of having its error text
                // parsed.
                _groupCommandsValidator.ValidateCatGroupCommand(commandResult);
                return _groupParser.ParseGroupsFromGetentGroup(commandResult.Output);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                return new List<LinuxGroup>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Error, e.GetInnermostExceptionMessage());
                return new List<LinuxGroup>();
            }
        }

    }
}
