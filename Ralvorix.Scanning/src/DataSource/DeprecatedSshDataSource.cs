/*
 * Runs each command over a supplied Rebex Ssh session and returns its output as text, for the
 * deprecated data source base.
 */
using Ralvorix.Service.Utilities.DataSource;
using Rebex.Net;

namespace Ralvorix.Scanning.DataSource
{
    public class DeprecatedSshDataSource : DeprecatedDataSource
    {
        private readonly Ssh _ssh;

        /// <summary>
        /// The session arrives already built and is only stored; credentials go to the base.
        /// </summary>
        public DeprecatedSshDataSource(string sudoPass, string username, string serverName, Ssh ssh) : base(sudoPass,
            username, serverName)
        {
            _ssh = ssh;
        }

        public override string ExecuteCommand(string command)
        {
            return _ssh.RunCommand(command);
        }
    }
}
