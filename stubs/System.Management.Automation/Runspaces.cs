// Stand-in for System.Management.Automation's runspaces and WinRM remoting (no PowerShell engine
// runs under Mono): opening a remote runspace asks StandInHosts whether the host's port accepts.
using System.Management.Automation.Remoting;

namespace System.Management.Automation.Runspaces
{
    public class Runspace : IDisposable
    {
        internal Runspace(WSManConnectionInfo connectionInfo)
        {
            ConnectionInfo = connectionInfo;
        }

        public WSManConnectionInfo ConnectionInfo { get; }

        public RunspaceStateInfo RunspaceStateInfo { get; } = new RunspaceStateInfo();

        public void Open()
        {
            StandInHosts.Connect(ConnectionInfo.ComputerName, ConnectionInfo.Port);
            RunspaceStateInfo.State = RunspaceState.Opened;
        }

        public void Close() => RunspaceStateInfo.State = RunspaceState.Closed;

        public void Dispose() => Close();
    }

    public sealed class RunspaceStateInfo
    {
        public RunspaceState State { get; internal set; }
    }

    /// <summary>
    /// PowerShell's RunspaceState has more members, such as Opening, Broken and Disconnected, and
    /// numbers them differently; here a failed Open leaves BeforeOpen, because State is set only
    /// after StandInHosts.Connect returns.
    /// </summary>
    public enum RunspaceState
    {
        BeforeOpen,
        Opened,
        Closed
    }

    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace(WSManConnectionInfo connectionInfo) => new Runspace(connectionInfo);
    }

    public sealed class WSManConnectionInfo
    {
        /// <summary>The stand-in reaches a host by name and port; the other arguments are not used.</summary>
        public WSManConnectionInfo(bool useSsl, string computerName, int port, string appName, string shellUri, PSCredential credential, int openTimeout)
        {
            ComputerName = computerName;
            Port = port;
            Credential = credential;
        }

        public string ComputerName { get; }

        public int Port { get; }

        public PSCredential Credential { get; }

        public int OperationTimeout { get; set; }

        public int? MaximumReceivedDataSizePerCommand { get; set; }

        public int? MaximumReceivedObjectSize { get; set; }

        public bool SkipCACheck { get; set; }

        public bool SkipCNCheck { get; set; }

        public bool SkipRevocationCheck { get; set; }
    }
}

namespace System.Management.Automation.Remoting
{
    public class PSRemotingTransportException : Exception
    {
        public PSRemotingTransportException(string message, int errorCode) : base(message)
        {
            ErrorCode = errorCode;
            ErrorRecord = new ErrorRecord(this);
        }

        public int ErrorCode { get; }

        public string TransportMessage => Message;

        public ErrorRecord ErrorRecord { get; }
    }
}
