// Stand-in for the PowerShell engine and the Windows hosts it reaches over WinRM: no PowerShell
// runs under Mono. A try or test says here which hosts listen on which WinRM ports and what each
// script or command writes there; an unknown host or port refuses the connection as WinRM does.
using System.Collections.Generic;
using System.Management.Automation.Remoting;

namespace System.Management.Automation
{
    public static class StandInHosts
    {
        /// <summary>The host name a runspace without connection info (this machine) runs on.</summary>
        public const string Local = "localhost";

        // WinRM: "cannot complete the operation ... firewall exception for the WinRM service"
        const int ErrorWinRmCannotConnect = unchecked((int)0x80338012);

        static readonly object sync = new object();
        static readonly Dictionary<(string, int), int> listeners = new Dictionary<(string, int), int>();
        static readonly List<(string host, string command, object[] output)> outputs = new List<(string, string, object[])>();

        /// <summary>
        /// Lets computerName accept connections on port; a non-zero errorCode is the WinRM error the
        /// connection attempt fails with instead (e.g. 5 access denied).
        /// </summary>
        public static void Listen(string computerName, int port, int errorCode = 0)
        {
            lock (sync) listeners[(computerName.ToLowerInvariant(), port)] = errorCode;
        }

        /// <summary>
        /// What a script or command writes on computerName. It matches a pipeline command whose text
        /// is, or ends with, scriptOrCommand. Exceptions go to the error stream, the rest to the output.
        /// </summary>
        public static void Returns(string computerName, string scriptOrCommand, params object[] output)
        {
            lock (sync) outputs.Add((computerName.ToLowerInvariant(), scriptOrCommand, output ?? new object[] { null }));
        }

        public static void Clear()
        {
            lock (sync)
            {
                listeners.Clear();
                outputs.Clear();
            }
        }

        internal static void Connect(string computerName, int port)
        {
            int errorCode;
            lock (sync)
            {
                if (!listeners.TryGetValue((computerName?.ToLowerInvariant(), port), out errorCode)) errorCode = ErrorWinRmCannotConnect;
            }

            if (errorCode != 0)
            {
                throw new PSRemotingTransportException($"Connecting to remote server {computerName} on port {port} failed with WinRM error 0x{errorCode:X8}.", errorCode);
            }
        }

        /// <summary>
        /// Runs a pipeline: its output is what is configured for its last command that has an entry.
        /// </summary>
        internal static void Run<T>(string computerName, IList<string> commands, PSDataCollection<T> output, PSDataCollection<ErrorRecord> errors)
        {
            object[] written = null;
            lock (sync)
            {
                for (var i = commands.Count - 1; i >= 0 && written == null; i--)
                {
                    foreach (var entry in outputs)
                    {
                        if (entry.host == computerName.ToLowerInvariant() && commands[i].EndsWith(entry.command, StringComparison.Ordinal)) written = entry.output;
                    }
                }
            }

            if (written == null)
            {
                errors.Add(new ErrorRecord(new InvalidOperationException($"The term '{(commands.Count > 0 ? commands[commands.Count - 1] : "")}' is not recognized on {computerName} (stand-in: nothing configured).")));
                return;
            }

            foreach (var item in written)
            {
                if (item is Exception exception) errors.Add(new ErrorRecord(exception));
                else output.Add((T)(object)(item == null ? null : item as PSObject ?? new PSObject(item)));
            }
        }
    }
}
