/*
 * Runs a command string through bash -c and returns all of its standard output, blocking until the
 * process exits.
 */
using System.Diagnostics;
using System.Text;

namespace Ralvorix.Echo.Server.Domain
{
    public class ShellHelper
    {
        public string RunCommand(string command)
        {
            // A backslash goes before each double quote, so the command stays inside the single
            // quoted -c argument.
            var escapedArgs = command.Replace("\"", "\\\"");
            var process = new Process()
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "/bin/bash",
                    Arguments = $"-c \"{escapedArgs}\"",
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    StandardOutputEncoding = Encoding.UTF8
                }
            };
            process.Start();
            // Reading to the end before WaitForExit stops a full output pipe from blocking the
            // child; standard error is not redirected.
            var result = process.StandardOutput.ReadToEnd();
            process.WaitForExit();

            return result;
        }
    }
}
