/*
 * Runs external programs in one of two ways: started through the shell and left running, or run
 * hidden and waited on. The waiting path collects non-empty standard-output and standard-error
 * lines into one buffer in arrival order and returns it. It does not report the exit code.
 */
using System.Diagnostics;
using System.Text;

namespace Ralvorix.Service.Utilities
{
	public static class CommandLine
	{
		public static void ExecuteCommandOutOfProcess(string exePath, string arguments)
		{
			// The returned Process is dropped and the call does not wait. With shell execute the
			// program's output cannot be captured.
			Process.Start(new ProcessStartInfo(exePath)
			{
				UseShellExecute = true,
				Arguments = arguments
			});
		}

		public static string ExecuteCommand(string exePath, string arguments)
		{
			StringBuilder outputBuilder = new StringBuilder();
			using (Process process = new Process())
			{
				process.StartInfo.FileName = exePath;
				process.StartInfo.RedirectStandardInput = true;
				process.StartInfo.RedirectStandardOutput = true;
				process.StartInfo.RedirectStandardError = true;
				process.StartInfo.CreateNoWindow = true;
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.Arguments = arguments;
				process.OutputDataReceived += delegate(object sendingProcess, DataReceivedEventArgs outLine)
				{
					if (!string.IsNullOrEmpty(outLine.Data))
					{
						// The output and error events can fire on different threads, so the shared
						// builder is locked.
						lock (outputBuilder)
						{
							outputBuilder.AppendLine(outLine.Data);
						}
					}
				};
				process.ErrorDataReceived += delegate(object sendingProcess, DataReceivedEventArgs outLine)
				{
					if (!string.IsNullOrEmpty(outLine.Data))
					{
						lock (outputBuilder)
						{
							outputBuilder.AppendLine(outLine.Data);
						}
					}
				};
				process.Start();
				// Closing input at once gives the program end-of-file, so one that reads input
				// does not block waiting for it.
				process.StandardInput.Close();
				process.BeginOutputReadLine();
				process.BeginErrorReadLine();
				// With no timeout this blocks until the program exits and both redirected streams
				// are drained, so the returned text is complete; a program that never ends blocks
				// the caller.
				process.WaitForExit();
				process.Close();
				return outputBuilder.ToString();
			}
		}
	}
}
