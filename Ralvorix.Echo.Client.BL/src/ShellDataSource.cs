/*
 * Runs each data-source command as a shell command and returns its text output, using a new
 * ShellHelper per call.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Echo.Client.BL
{
    public class ShellDataSource : DataSource
    {
        public ShellDataSource(string sudoPass, string username, string serverName) : base(sudoPass, username, serverName)
        {
        }

        public override string ExecuteCommand(string command)
        {
            var sh = new ShellHelper();
            return sh.RunCommand(command);
        }
    }
}
