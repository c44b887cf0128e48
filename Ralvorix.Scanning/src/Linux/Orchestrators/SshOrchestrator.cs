/*
 * Reports the SSH server for an address and port by creating a new SshHelper on each call.
 */
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.Scanning.SSH;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    public class SshOrchestrator : ISshOrchestrator
    {
        public string GetSshServer(string ipAddress, int port)
        {
            var sshHelper = new SshHelper();
            return sshHelper.GetSshServer(ipAddress, port);
        }
    }
}
