using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;
using System;
using System.Diagnostics;
using System.Linq;

namespace Ralvorix.Service.Utilities.DataSource
{
    public abstract class DataSource : IDataSource
    {
        public readonly string Sudo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _userName;
        public readonly string ServerName;

        protected DataSource(string sudo, string username, string serverName)
        {
            Sudo = sudo;
            _userName = username;
            ServerName = serverName;
        }

        public bool IsSudoAvailable => !string.IsNullOrWhiteSpace(Sudo);

        public string UserName => _userName;

        public CommandResult RunCommand(string command, bool useSudo = false)
        {
            #region the following logic is a tweak to make sure sudo sensitive data is not leaked into the lqs

            /* the way this works is by using sudo -u {SudoUserName} sh -c "COMMAND", 
             * then passing the username to the userpassword prompt of sudo, then passing the password, 
             * then returning the correct output while outputting a cleaned up version of the command to the lqs 
            */
            if (useSudo && !string.IsNullOrWhiteSpace(Sudo))
            {
                // The single quote opened here is not closed by this method, so the caller's
                // command must supply the closing quote.
                command = @"echo ""$LSPASS"" | sudo -S -p """" -u " + StringHelpers.EscapeBashString(Sudo) + " sh -c '" + command;
            }

            // at least with our expected ssh, if you pass sudo -n -u (username), it executes the command as (username) already, 
            // because your executors. do. not. need a shell. to talk. to the executed program.
            // we are using the command as a string and we don't want to escape anything for the time being (realistically, expect this to break eventually)
            // sudo -n = non-interactive, which we need complete since we're dealing with command processing
            // the non-interactivity is also required for when -S is given to authentication so that we can catch sudo requesting 
            // user information, since it is already known
            if (useSudo && string.IsNullOrWhiteSpace(Sudo))
            {
                command = @"sudo -n " + command;
            }
            #endregion

            // Avoids ";;", which is a shell syntax error, when the command already ends with a
            // semicolon.
            var finalChar = command.LastOrDefault();
            var delimiter = finalChar == ';' ? string.Empty : ";";
            // The exit status is appended as the last output line and then split off, so Output
            // never contains it.
            var output = ExecuteCommand(command+delimiter+ @"printf ""\n%d\n"" $?")?.Trim('\n');

            int? returnCode = null;
            var result = string.Empty;

            if (output != null)
            {
                int res;
                if (int.TryParse(output.Split('\n').Last(), out res))
                {
                    returnCode = res;
                }
                else
                {
                    returnCode = null;
                    var cleanedCommand = CleanCommandForLogging(command, useSudo);
                    // Logs the cleaned command so the sudo user name does not reach the log.
                    Logger.LogSection(LogSection.DataSourceUnixBinary, LogLevel.TRUE, "Unable to determine if command: " + cleanedCommand + " was successful due to the returned command's status code being invalid", LoggingType.Log);
                }

                // When the output has only one line, that line is taken as the status and Output
                // stays empty.
                var x = output.LastIndexOf('\n');
                if (x >= 0)
                {
                    result = output.Remove(x).Trim('\n');
                }
            }
            
            return new CommandResult
            {
                Output = result,
                StatusCode = returnCode
            };
        }

        /// <summary>
        /// Masks the escaped sudo user name as "sudouser"; other commands are returned unchanged.
        /// </summary>
        public string CleanCommandForLogging(string command, bool useSudo)
        {
            string cleanedCommand;

            if (useSudo && !string.IsNullOrWhiteSpace(Sudo))
            {
                cleanedCommand = command.Replace(StringHelpers.EscapeBashString(Sudo), "sudouser");
            }
            else
            {
                cleanedCommand = command;
            }
            return cleanedCommand;
        }

        public abstract string ExecuteCommand(string command);
    }
}
