using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Utilities.DataSource
{
    /// <summary>
    /// A base for running shell commands. Subclasses supply the transport through ExecuteCommand.
    /// </summary>
    public abstract class DataSource : IDataSource
    {
        private readonly string m_username;
        public readonly string Sudo;
        public readonly string ServerName;

        protected DataSource(string sudo, string username, string serverName)
        {
            Sudo = sudo;
            m_username = username;
            ServerName = serverName;
        }

        public bool IsSudoAvailable => !string.IsNullOrWhiteSpace(Sudo);

        public string UserName => m_username;

        public CommandResult RunCommand(string command, bool useSudo = false)
        {
            if (useSudo && !string.IsNullOrWhiteSpace(Sudo))
            {
                // The Sudo password is piped to sudo -S, which runs the command through bash -c as root.
                command = "echo \"" + StringHelpers.EscapeBashString(Sudo) + "\" | sudo -S -p \"\" bash -c \"" + StringHelpers.EscapeBashString(command) + "\"";
            }
            //If you want to execute a command that is not possible without sudo, but you do not have sudo , it will try to execute it with plain sudo.
            if (useSudo && string.IsNullOrWhiteSpace(Sudo))
            {
                command = "sudo " + command;
            }

            var lastCharacter = command.LastOrDefault();
            // The exit code is printed on a line of its own, also after output that does not end
            // with a newline, so it is the last line. A ';' is added only when the command does not
            // already end with one.
            var result = this.ExecuteCommand(command + (lastCharacter == ';' ? string.Empty : ";") + "printf \"\\n%d\\n\" $?")?.Trim('\n');

            int? statusCode = null;
            var actualOutput = string.Empty;

            if (result != null)
            {
                // The exit code is taken from the last line after trailing newlines are trimmed.
                if (int.TryParse(result.Split('\n').Last(), out int status))
                {
                    statusCode = status;
                }
                else
                {
                    statusCode = null;
                    const string format = "Failed to parse command result as integer (exit code). Command: {0}";
                    var cleanCommand = this.CleanCommandForLogging(command, useSudo);
                    Logger.LogSection(LogSection.Datasource, LogLevel.Error, string.Format(format, cleanCommand), LoggingType.File);
                }

                var index = result.LastIndexOf('\n');
                // With only one line (no '\n'), the output stays empty.
                if (index >= 0) actualOutput = result.Remove(index).Trim('\n');
            }

            return new CommandResult
            {
                Output = actualOutput,
                StatusCode = statusCode
            };
        }

        public string CleanCommandForLogging(string command, bool useSudo)
        {
            if (useSudo && !string.IsNullOrWhiteSpace(Sudo))
            {
                // Replaces the escaped Sudo value so it does not appear in the logs.
                return command.Replace(Sudo.EscapeBashString(), "lsagent");
            }

            return command;
        }

        public abstract string ExecuteCommand(string command);
    }
}
