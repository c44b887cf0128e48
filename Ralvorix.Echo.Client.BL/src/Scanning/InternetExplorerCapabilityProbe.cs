/*
 * Checks for an installed Internet Explorer Windows capability by running a one-line Windows
 * PowerShell script in a hidden child process and reading its standard output. The script decides
 * the answer and prints a single word, and the C# side only waits up to the timeout and compares
 * that word. Every failure, whether the start fails, the wait times out or an exception is thrown,
 * is logged and reported as not installed.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Ralvorix.Service.Logging;

namespace Ralvorix.Echo.Client.BL.Scanning
{
    /// <summary>
    /// Probes whether the Internet Explorer Windows capability is installed by spawning
    /// <c>Get-WindowsCapability</c> in Windows PowerShell. Coverage is excluded because the body
    /// is the shell-out itself.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class InternetExplorerCapabilityProbe : IInternetExplorerCapabilityProbe
    {
        private const string CapabilityNamePattern = "Browser.InternetExplorer*";
        /// <summary>
        /// Upper bound on the wait for the child process, 60 seconds; after that the process is
        /// killed and the result is false.
        /// </summary>
        private const int TimeoutMilliseconds = 60000;

        public bool IsInternetExplorerInstalled()
        {
            try
            {
                var startInfo = new ProcessStartInfo
                {
                    FileName = "powershell.exe",
                    Arguments = "-NoProfile -NonInteractive -ExecutionPolicy Bypass -Command \"if (Get-WindowsCapability -Online | Where-Object { $_.Name -like 'Browser.InternetExplorer*' -and $_.State -eq 'Installed' }) { 'Installed' } else { 'NotInstalled' }\"",
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                using (var process = Process.Start(startInfo))
                {
                    // Process.Start can return null without throwing, so that case is handled like
                    // any other failure.
                    if (process == null)
                    {
                        Logger.Error("InternetExplorerCapabilityProbe: failed to start powershell.exe; treating IE as not installed.");
                        return false;
                    }

                    // Stdout is read asynchronously while waiting; waiting without reading can deadlock
                    // once the output pipe buffer fills.
                    var stdoutTask = process.StandardOutput.ReadToEndAsync();

                    if (!process.WaitForExit(TimeoutMilliseconds))
                    {
                        // Kill can throw if the process exits between the timeout and this call;
                        // that is ignored because the result is false either way.
                        try { process.Kill(); } catch (Exception) { }
                        Logger.Error("InternetExplorerCapabilityProbe: Get-WindowsCapability timed out; treating IE as not installed.");
                        return false;
                    }

                    var stdout = stdoutTask.Result;
                    // Trim drops the line break PowerShell writes after its output, so
                    // "Installed\r\n" matches. Output of "NotInstalled" or an empty string gives
                    // false.
                    return string.Equals(stdout?.Trim(), "Installed", StringComparison.OrdinalIgnoreCase);
                }
            }
            catch (Exception ex)
            {
                // Covers errors such as powershell.exe not being found, or the read task faulting
                // when its Result is taken.
                Logger.Error(ex);
                return false;
            }
        }
    }
}
