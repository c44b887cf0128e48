// Stand-in for Rebex.Net.Ssh (paid Rebex SSH library): the members the project calls, handing
// the SSH work on to SSH.NET (Renci.SshNet).
using System.Net.Sockets;
using System.Text;
using Rebex.Security.Cryptography;
using Renci.SshNet;

namespace Rebex.Net
{
	/// <summary>
	/// One SSH connection. Connect reads the server's identification line; Login opens the SSH.NET
	/// session with the user and password; RunCommand runs one command on it.
	/// </summary>
	public class Ssh : IDisposable
	{
		private static int _lastId;
		private readonly int _id = Interlocked.Increment(ref _lastId);
		private string _serverName;
		private int _serverPort;
		private SshClient _client;

		public SshSettings Settings { get; } = new SshSettings();

		/// <summary>Milliseconds to wait for the server while connecting and logging in.</summary>
		public int Timeout { get; set; } = 60000;

		public ILogWriter LogWriter { get; set; }

		/// <summary>Null until Connect has read the server's identification.</summary>
		public SshSession Session { get; private set; }

		public void Connect(string serverName, int serverPort)
		{
			Log(LogLevel.Info, "Connecting to " + serverName + ":" + serverPort + ".");
			using (var tcp = new TcpClient())
			{
				var connecting = tcp.ConnectAsync(serverName, serverPort);
				if (Task.WaitAny(new Task[] { connecting }, Timeout) < 0)
					throw new TimeoutException("Timeout exceeded while connecting to " + serverName + ":" + serverPort + ".");
				connecting.GetAwaiter().GetResult();
				tcp.ReceiveTimeout = Timeout;
				var stream = tcp.GetStream();
				// The server may send other lines first; its identification is the line that starts
				// with "SSH-" (RFC 4253, 4.2).
				string line;
				do
				{
					line = ReadLine(stream);
					if (line == null)
						throw new IOException("Connection closed by " + serverName + " before it identified itself.");
				} while (!line.StartsWith("SSH-", StringComparison.Ordinal));
				Session = new SshSession(line);
			}
			_serverName = serverName;
			_serverPort = serverPort;
			Log(LogLevel.Info, "Server: " + Session.ServerIdentification);
		}

		public void Login(string userName, string password)
		{
			if (_serverName == null)
				throw new InvalidOperationException("Not connected to the server.");
			var info = new ConnectionInfo(_serverName, _serverPort, userName, new PasswordAuthenticationMethod(userName, password))
			{
				Timeout = TimeSpan.FromMilliseconds(Timeout)
			};
			// Key exchanges over Curve25519 and Ed25519 host keys are offered only once they are registered.
			if (!AsymmetricKeyAlgorithm.IsRegistered(Curve25519.AlgorithmName))
				foreach (var name in info.KeyExchangeAlgorithms.Keys.Where(n => n.Contains("25519")).ToList())
					info.KeyExchangeAlgorithms.Remove(name);
			if (!AsymmetricKeyAlgorithm.IsRegistered(Ed25519.AlgorithmName))
				foreach (var name in info.HostKeyAlgorithms.Keys.Where(n => n.Contains("ed25519")).ToList())
					info.HostKeyAlgorithms.Remove(name);
			Log(LogLevel.Info, "Authenticating as '" + userName + "' using password.");
			var client = new SshClient(info);
			try
			{
				client.Connect();
			}
			catch
			{
				client.Dispose();
				Log(LogLevel.Error, "Authentication failed for '" + userName + "'.");
				throw;
			}
			_client = client;
			Session = new SshSession(info.ServerVersion);
			Log(LogLevel.Info, "Authentication successful.");
		}

		/// <summary>
		/// Runs the command and returns what it wrote: standard error first, then standard output,
		/// so the output's last line stays last.
		/// </summary>
		public string RunCommand(string command)
		{
			if (_client == null || !_client.IsConnected)
				throw new InvalidOperationException("Not logged in.");
			Log(LogLevel.Debug, "Executing command.");
			using (var cmd = _client.CreateCommand(command))
			{
				var output = cmd.Execute();
				return cmd.Error + output;
			}
		}

		public void Disconnect()
		{
			Log(LogLevel.Info, "Disconnecting.");
			_client?.Dispose();
			_client = null;
			_serverName = null;
		}

		public void Dispose()
		{
			_client?.Dispose();
			_client = null;
		}

		private static string ReadLine(Stream stream)
		{
			var bytes = new List<byte>();
			int b;
			while ((b = stream.ReadByte()) >= 0 && b != '\n')
				bytes.Add((byte)b);
			if (b < 0 && bytes.Count == 0)
				return null;
			return Encoding.UTF8.GetString(bytes.ToArray()).TrimEnd('\r');
		}

		private void Log(LogLevel level, string message)
		{
			var writer = LogWriter;
			if (writer != null && level >= writer.Level)
				writer.Write(level, typeof(Ssh), _id, "SSH", message);
		}
	}

	/// <summary>The server side of a connection.</summary>
	public class SshSession
	{
		internal SshSession(string serverIdentification)
		{
			ServerIdentification = serverIdentification;
		}

		/// <summary>The identification line the server sent, such as "SSH-2.0-OpenSSH_9.2p1 Debian-2".</summary>
		public string ServerIdentification { get; }
	}

	public class SshSettings
	{
		public SshParameters SshParameters { get; } = new SshParameters();
	}

	/// <summary>Which algorithms may be offered; Any leaves every algorithm SSH.NET has.</summary>
	public class SshParameters
	{
		public SshEncryptionAlgorithm EncryptionAlgorithms { get; set; } = SshEncryptionAlgorithm.Any;
		public SshKeyExchangeAlgorithm KeyExchangeAlgorithms { get; set; } = SshKeyExchangeAlgorithm.Any;
	}

	public enum SshEncryptionAlgorithm
	{
		Any = -1
	}

	public enum SshKeyExchangeAlgorithm
	{
		Any = -1
	}
}
