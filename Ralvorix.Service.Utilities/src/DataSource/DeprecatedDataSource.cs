using System;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Service.Utilities.DataSource
{
    /// <summary>
    /// Like DataSource, but returns the raw output, with no exit code.
    /// </summary>
    public abstract class DeprecatedDataSource : IDeprecatedDataSource
    {
        private readonly string m_username;
        public readonly string Sudo;
        public readonly string ServerName;

        protected DeprecatedDataSource(string sudo, string username, string serverName)
        {
            Sudo = sudo;
            m_username = username;
            ServerName = serverName;
        }

        public bool IsSudoAvailable => !string.IsNullOrWhiteSpace(Sudo);

        public string UserName => m_username;

        public string RunCommand(string command, bool useSudo = false)
        {
            if (useSudo && !string.IsNullOrWhiteSpace(Sudo))
            {
                command = "echo \"" + StringHelpers.EscapeBashString(Sudo) + "\" | sudo -S -p \"\" bash -c \"" + StringHelpers.EscapeBashString(command) + "\"";
            }
            //If you want to execute a command that is not possible without sudo, but you do not have sudo , it will try to execute it with plain sudo.
            if (useSudo && string.IsNullOrWhiteSpace(Sudo))
            {
                command = "sudo " + command;
            }

            // Only newlines are trimmed. Spaces and '\r' are kept.
            return this.ExecuteCommand(command)?.Trim('\n');
        }

        public abstract string ExecuteCommand(string command);

    }
}
