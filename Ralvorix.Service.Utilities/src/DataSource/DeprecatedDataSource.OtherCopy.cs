using System;
using System.Diagnostics;

namespace Ralvorix.Service.Utilities.DataSource
{
    public abstract class DeprecatedDataSource : IDeprecatedDataSource
    {
        public readonly string Sudo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _userName;
        public readonly string ServerName;

        protected DeprecatedDataSource(string sudo, string username, string serverName)
        {
            Sudo = sudo;
            _userName = username;
            ServerName = serverName;
        }

        public bool IsSudoAvailable => !string.IsNullOrWhiteSpace(Sudo);

        public string UserName => _userName;

        /// <summary>
        /// Returns raw output with no exit status; trailing newlines are trimmed and null passes
        /// through.
        /// </summary>
        public string RunCommand(string command, bool useSudo = false)
        {
            #region the following logic is a tweak to make sure sudo sensitive data is not leaked into the lqs

            /* the way this works is by using sudo -u {SudoUserName} sh -c "COMMAND", 
             * then passing the username to the userpassword prompt of sudo, then passing the password, 
             * then returning the correct output while outputting a cleaned up version of the command to the lqs 
            */
            if (useSudo && !string.IsNullOrWhiteSpace(Sudo))
            {
                // Same wrapping as DataSource.RunCommand, so the caller must close the opened
                // single quote.
                command = @"echo ""$LSPASS"" | sudo -S -p """" -u " + Strings.StringHelpers.EscapeBashString(Sudo) + " sh -c '" + command;
            }

            // at least with our expected ssh, if you pass sudo -n -u (username), it executes the command as (username) already, 
            // because your executors. do. not. need a shell. to talk. to the executed program.
            // we are using the command as a string and we don't want to escape anything for the time being (realistically, expect this to break eventually)
            // sudo -n = non-interactive, which we need complete since we're dealing with command processing
            // the non-interactivity is also required for when -S is given to authentication so that we can catch sudo requesting 
            // user information, since it is already known
            if (useSudo && string.IsNullOrWhiteSpace(Sudo))
            {
                // Without a sudo user, -n makes sudo fail instead of waiting on a password prompt.
                command = @"sudo -n " + command;
            }
            #endregion

            return ExecuteCommand(command)?.Trim('\n');
        }

        public abstract string ExecuteCommand(string command);
    }
}
