/*
 * Pairs a Rebex.Net Ssh connection with a connection status for one Linux host.
 */
using Ralvorix.Service.Domain.Linux.Enums;
using Rebex.Net;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxSsh
    {
        /// <summary>
        /// The connection starts null and the status starts as Unknown. Both are set by callers,
        /// and this class does not link them.
        /// </summary>
        private Ssh _SshConnection = null;
        private LinuxConnectionStatus _LinuxConnectionStatus = LinuxConnectionStatus.Unknown;

        public LinuxSsh()
        {
        }

        public Ssh SshConnection
        {
            get
            {
                return _SshConnection;
            }
            set
            {
                _SshConnection = value;
            }
        }

        public LinuxConnectionStatus LinuxConnectionStatus
        {
            get
            {
                return _LinuxConnectionStatus;
            }
            set
            {
                _LinuxConnectionStatus = value;
            }
        }
    }
}
