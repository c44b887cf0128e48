/*
 * Runs each command over a supplied Rebex Ssh session and returns its output, for the current data
 * source base.
 */
using Rebex.Net;

namespace Ralvorix.Scanning.DataSource
{
    public class SshDataSource : global::Ralvorix.Service.Utilities.DataSource.DataSource
    {
        private readonly Ssh _ssh;

        /// <summary>
        /// The session is only stored here; credentials pass to the base.
        /// </summary>
        public SshDataSource(string sudoPass, string username, string serverName, Ssh ssh) : base(sudoPass, username,
            serverName)
        {
            _ssh = ssh;
        }

        public override string ExecuteCommand(string command)
        {
            return _ssh.RunCommand(command);
        }
    }
}
