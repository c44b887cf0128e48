namespace Ralvorix.Service.Utilities.DataSource
{
    using System;
    using System.Diagnostics;
    using System.Text;

    /// <summary>
    /// ShellHelper class
    /// Useful for running shell commands
    /// </summary>
    public class ShellHelper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShellHelper"/> class.
        /// </summary>
        public ShellHelper()
        {
        }

        /// <summary>
        /// Method that is used to run shell commands
        /// </summary>
        /// <param name="command"> Command to be executed </param>
        /// <returns> Output of the shell command </returns>
        public string RunCommand(string command)
        {
            // Double quotes become single quotes so the command stays inside the one double-quoted
            // -c argument; commands that need double quotes change meaning.
            var newCommand = command.Replace("\"", "\'");
            var proc = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "/bin/sh",
                    Arguments = "-c \"" + newCommand + "\"",
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    StandardOutputEncoding = Encoding.UTF8
                }
            };

            proc.Start();
            // Output is read fully before WaitForExit so a full pipe buffer cannot block the
            // child; standard error is not captured.
            var result = proc.StandardOutput.ReadToEnd();
            // The exit code is not checked, so a failing command returns whatever it printed.
            proc.WaitForExit();
            return result;
        }
    }
}
