namespace Ralvorix.Service.Utilities.DataSource
{
    /// <summary>
    /// Connection to the local shell
    /// </summary>
    public class ShellDataSource : DataSource
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ShellDataSource"/> class.
        /// </summary>
        /// <param name="sudoPass"> sudo pass for root privileges </param>
        /// <param name="username"> username to auth to target </param>
        /// <param name="serverName"> the server to connect to </param>
        public ShellDataSource(string sudoPass, string username, string serverName) : base(sudoPass, username, serverName)
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Invokes /bin/sh -c shellCommand to execute the command on the local shell
        /// </summary>
        /// <param name="command"> command to execute </param>
        /// <returns> string output of command </returns>
        public override string ExecuteCommand(string command)
        {
            // Runs on the local machine; the server name and credentials passed to the base class
            // are not used here.
            var shellHelper = new ShellHelper();
            return shellHelper.RunCommand(command);
        }

        #endregion
    }
}
