/*
 * Runs the Linux scan and command execution against a real sshd. It compares a scan over SSH with
 * a local scan of the same machine, and checks how RunCommand splits output from exit codes, keeps
 * a final line without a newline, and passes the sudo password. Host, port, user and password come
 * from RALVORIX_SSH_* environment variables, with defaults. Login opens the connection, and each
 * test disposes it with using.
 */
using System;
using System.Linq;
using Ralvorix.Scanning.DataSource;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.Validators;
using Ralvorix.Scanning.SSH;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Tests.Scanning;
using Xunit;

namespace Ralvorix.Tests.Ssh
{
    /// <summary>
    /// Against the real sshd that stubs/Rebex/sshd-setup.sh starts; RALVORIX_SSH_HOST/PORT/USER/PASS
    /// point elsewhere.
    /// </summary>
    public class SshScanTests
    {
        /// <summary>
        /// These static fields are read once, when the class is first used. A non-numeric
        /// RALVORIX_SSH_PORT makes int.Parse throw at that point.
        /// </summary>
        private static readonly string Host = Setting("HOST", "127.0.0.1");
        private static readonly int Port = int.Parse(Setting("PORT", "2222"));
        private static readonly string User = Setting("USER", "lsscanpw");
        private static readonly string Pass = Setting("PASS", "Try-Pass-2");

        [Fact]
        public void ScanLinuxOverSshGivesTheLocalScansSections()
        {
            var scanning = LinuxScanningTests.NewLinuxScanning();
            var device = new TestLinuxAsset { IpAddress = Host, SshPort = Port };
            var local = scanning.ScanLinuxLocal(new ShellDataSource("", Environment.UserName, "localhost"), device);
            using (var ssh = Login())
            {
                var dataSource = new SshDataSource(Pass, User, Host, ssh);
                var remote = scanning.ScanLinux(dataSource, device);

                // The server identification is recorded; SSH-2.0 servers announce themselves with
                // an "SSH-2.0-" prefix.
                Assert.StartsWith("SSH-2.0-", remote.SshServer);
                // Both scans must list the same sections with the same scanned flags, in the same
                // order.
                Assert.Equal(local.SectionInfos.Select(s => (s.LinuxSection, s.SectionScanned)), remote.SectionInfos.Select(s => (s.LinuxSection, s.SectionScanned)));
                Assert.Equal((local.AssetName, local.System.OsRelease, local.Software.Count, local.Users.Count), (remote.AssetName, remote.System.OsRelease, remote.Software.Count, remote.Users.Count));
                // Device identification over SSH returns the same asset name as the local scan.
                Assert.Equal(local.AssetName, scanning.GetDeviceIdentificationInfo(dataSource, device).AssetName);
            }
        }

        [Fact]
        public void RunCommandSplitsOffTheExitCode()
        {
            using (var ssh = Login())
            {
                var dataSource = new SshDataSource(Pass, User, Host, ssh);
                // The two echo lines become the output "a\nb", and "false" supplies exit code 1,
                // kept apart from the output.
                var result = dataSource.RunCommand("echo a; echo b; false");
                Assert.Equal(("a\nb", (int?)1), (result.Output, result.StatusCode));

                result = dataSource.RunCommand("nosuchcommand;");
                // 127 is the shell's exit code for a command it cannot find; the shell's error
                // text lands in Output.
                Assert.Equal(127, result.StatusCode);
                Assert.Contains("command not found", result.Output);
            }
        }

        [Fact]
        public void RunCommandKeepsALastLineWithoutNewline()
        {
            // Output without a trailing newline is still returned whole, with exit code 0.
            var result = new ShellDataSource("", Environment.UserName, "localhost").RunCommand("printf a");
            Assert.Equal(("a", (int?)0), (result.Output, result.StatusCode));
        }

        [Fact]
        public void RunCommandWithSudoPipesThePasswordToSudo()
        {
            using (var ssh = Login())
            {
                // With the sudo flag set, "id -u" prints 0, showing the command ran as root.
                var result = new SshDataSource(Pass, User, Host, ssh).RunCommand("(id -u)", true);
                Assert.Equal(("0", (int?)0), (result.Output, result.StatusCode));

                // A wrong password makes sudo exit with 1, and the validator turns that output
                // into LinuxInvalidSudoPasswordException.
                result = new SshDataSource("wrong", User, Host, ssh).RunCommand("sudo echo sudo", true);
                Assert.Equal(1, result.StatusCode);
                Assert.Throws<LinuxInvalidSudoPasswordException>(() => new SystemCommandsValidator(new CommonCommandsValidator()).ValidateSudoTest(result, User));
            }
        }

        /// <summary>
        /// Returns a connected, logged-in session; the caller disposes it.
        /// </summary>
        private static Rebex.Net.Ssh Login()
        {
            var ssh = new SshHelper().CreateNewSsh();
            ssh.Connect(Host, Port);
            ssh.Login(User, Pass);
            return ssh;
        }

        /// <summary>
        /// Reads RALVORIX_SSH_HOST, _PORT, _USER or _PASS, falling back to the default when the
        /// variable is unset.
        /// </summary>
        private static string Setting(string name, string defaultValue) => Environment.GetEnvironmentVariable("RALVORIX_SSH_" + name) ?? defaultValue;
    }
}
