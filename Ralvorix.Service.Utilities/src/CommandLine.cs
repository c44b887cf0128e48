using System.Diagnostics;
using System.Text;

namespace Ralvorix.Service.Utilities
{
    /// <summary>
    /// Class to start executables and capture their output.
    /// </summary>
    public static class CommandLine
    {
        /// <summary>
        /// Executes the command out of process.
        /// </summary>
        /// <param name="exePath">The exe path.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ExecuteCommandOutOfProcess(string exePath, string arguments)
        {
            // Returns without waiting. The Process returned by Start is never kept, so the output
            // and exit code cannot be read here.
            Process.Start(new ProcessStartInfo(exePath) { UseShellExecute = true, Arguments = arguments });
        }

        /// <summary>
        /// Executes the specified command line.
        /// </summary>
        /// <param name="exePath">The path to the exe.</param>
        /// <param name="arguments">The commandline arguments.</param>
        /// <returns>The cmd output.</returns>
        public static string ExecuteCommand(string exePath, string arguments)
        {
            // Stdout and stderr go into one buffer in the order their lines arrive. The caller
            // cannot tell the two streams apart.
            using (var process = new Process())
            {
                process.StartInfo.FileName = exePath;
                // Stdin is redirected and closed at the start, so a program that reads it sees its end.
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.CreateNoWindow = true;
                // UseShellExecute must be false, or the streams cannot be redirected.
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.Arguments = arguments;

                try
                {
                    var sb = new StringBuilder();

                    // Handlers must be attached before Start, or early lines can be lost.
                    process.OutputDataReceived += delegate (object sender, DataReceivedEventArgs e)
                    {
                        // Each line arrives with its line break removed, so AppendLine puts the
                        // break back. The final event carries null, which adds one empty line.
                        lock (sb)
                        {
                            sb.AppendLine(e.Data); //We need to use AppendLine, as this method will remove all newlines.
                        }
                    };

                    process.ErrorDataReceived += delegate (object sender, DataReceivedEventArgs e)
                    {
                        lock (sb)
                        {
                            sb.AppendLine(e.Data); //We need to use AppendLine, as this method will remove all newlines.
                        }
                    };

                    process.Start();
                    process.StandardInput.Close();

                    // Asynchronously read the standard output of the spawned process.
                    // This raises OutputDataReceived events for each line of output.
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();

                    // The parameterless WaitForExit also waits for the redirected streams to reach
                    // end of file. Only then is the buffer complete.
                    process.WaitForExit();
                    process.Close();

                    return sb.ToString();
                }
                finally
                {
                    process?.Dispose();
                }

            }
        }

    }
}
