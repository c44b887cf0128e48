using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Ralvorix.Echo.Client.SA;
using Ralvorix.Echo.Client.SA.InternalCommunication;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model.Exceptions;
using Ralvorix.Service.Utilities.Zipping;
using Xunit;

namespace Ralvorix.Tests.AgentServer
{
    /// <summary>
    /// The agent's senders against the stand-in server (stubs/AgentServer), run as its own process;
    /// the relay needs the certificate that stubs/AgentServer/make-cert.sh binds to port 19525.
    /// </summary>
    public class AgentConversationTests
    {
        private static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);
        private static readonly string Configuration = File.ReadAllText(Path.Combine(Root, "stubs/AgentServer/lsagentconfiguration.xml"));
        private readonly string _scans = Path.Combine(Path.GetTempPath(), "agentserver-" + Guid.NewGuid());
        /// <summary>
        /// The payload holds CR LF followed by dashes; the direct test checks that the server
        /// stores this text unchanged.
        /// </summary>
        private readonly byte[] _scan = ZippingUtils.Zip(Encoding.UTF8.GetBytes("{\"scan\":\"\r\n--x\"}"));

        [Fact]
        public void TheDirectPathCarriesStatusConfigurationScanAndInstaller()
        {
            // An ASCII prefix followed by 9000 computed bytes; UpdateClient must return exactly
            // the zipped form of these bytes.
            var installer = Encoding.ASCII.GetBytes("MZ\r\n--\r\n").Concat(Enumerable.Range(0, 9000).Select(i => (byte)(i * 31 % 251))).ToArray();
            var installerPath = Path.GetTempFileName();
            File.WriteAllBytes(installerPath, installer);
            using (StandIn("--direct", "http://127.0.0.1:19524/", "--relay", "", "--installer", installerPath))
            {
                var sender = new InternalCommunicationSender("http://127.0.0.1:19524", Guid.NewGuid(), OperatingSystemFamily.Linux);

                Assert.Equal(AssetStatus.Enabled, sender.GetAssetStatus());
                Assert.Equal(Configuration, sender.GetConfigFileV2().Config);
                Assert.True(sender.SendScan(_scan));
                // The server stores the scan unzipped as a single file in the scans folder.
                Assert.Equal("{\"scan\":\"\r\n--x\"}", File.ReadAllText(Directory.GetFiles(_scans).Single()));
                Assert.Equal(ZippingUtils.Zip(installer), sender.UpdateClient("1.0.0.0").ToArray());
            }
        }

        [Fact]
        public void TheRelayTurnsAnUnknownAssetIntoAssetNotFoundAndCarriesConfigurationAndScan()
        {
            using (StandIn("--direct", "", "--relay", "https://localhost:19525/EchoService.svc", "--status", "AssetDoesNotExist"))
            {
                var sender = new RelayCommunicationSender(new WcfAssetServiceAgent("https://localhost:19525/EchoService.svc"), Guid.NewGuid(), Guid.NewGuid(), OperatingSystemFamily.Linux);

                // Messages are compared because each AssetNotFound call builds a new exception
                // instance.
                Assert.Equal(EchoClientException.AssetNotFound().Message, Assert.Throws<EchoClientException>(() => sender.GetAssetStatus()).Message);
                Assert.Equal(Configuration, sender.GetConfigFileV2().Config);
                Assert.True(sender.SendScan(_scan));
                Assert.Single(Directory.GetFiles(_scans));
            }
        }

        [Fact]
        public void EachRelayAddressIsCalledAtThatAddress()
        {
            using (StandIn("--direct", "", "--relay", "https://localhost:19525/EchoService.svc", "--status", "AssetDoesNotExist"))
            {
                var nowhere = new RelayCommunicationSender(new WcfAssetServiceAgent("https://localhost:19526/EchoService.svc"), Guid.NewGuid(), Guid.NewGuid(), OperatingSystemFamily.Linux);
                var sender = new RelayCommunicationSender(new WcfAssetServiceAgent("https://localhost:19525/EchoService.svc"), Guid.NewGuid(), Guid.NewGuid(), OperatingSystemFamily.Linux);

                // A sender whose address has no listener must fail in some other way, which shows
                // each relay sender uses its own address.
                Assert.IsNotType<EchoClientException>(Record.Exception(() => nowhere.GetAssetStatus()));
                Assert.Equal(EchoClientException.AssetNotFound().Message, Assert.Throws<EchoClientException>(() => sender.GetAssetStatus()).Message);
            }
        }

        /// <summary>
        /// Starts the stand-in built beside this test build and waits until it listens.
        /// </summary>
        private IDisposable StandIn(params string[] options)
        {
            var exe = Path.Combine(Root, "stubs/AgentServer/bin", new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name, "net48/AgentServer.exe");
            // Every option is quoted, so an empty address still reaches the server as an argument
            // of its own.
            var arguments = string.Join(" ", options.Select(x => "\"" + x + "\"")) + " --scans \"" + _scans + "\"";
            var process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            // Reads output until a line contains " on "; if the process exits first, ReadLine
            // gives null, the comparison with false fails and the wait ends.
            while (process.StandardOutput.ReadLine()?.Contains(" on ") == false)
            {
            }
            return new Stopper(process);
        }

        private sealed class Stopper : IDisposable
        {
            private readonly Process _process;

            public Stopper(Process process)
            {
                _process = process;
            }

            public void Dispose()
            {
                _process.Kill();
                _process.WaitForExit();
            }
        }

        private static string FindRoot(string directory)
        {
            // Walks up one directory at a time until it reaches the folder that holds
            // Ralvorix.sln.
            return File.Exists(Path.Combine(directory, "Ralvorix.sln")) ? directory : FindRoot(Path.GetDirectoryName(directory.TrimEnd('/', '\\')));
        }
    }
}
