/*
 * Tests PsRunner's PowerShell execution and connection checks against hosts set up through
 * StandInHosts. StandInHosts.Returns sets the result or exception a script gives on a host, and
 * StandInHosts.Listen makes a host answer on a port, optionally with an error code. Tests cover
 * local runs, the batch and callback overloads, falling back to port 5985, caching of failed
 * connections, and how WinRM error codes map to PsTaskStatus.
 */
using System.Linq;
using System.Management.Automation;
using Ralvorix.PowerShell;
using Xunit;

namespace Ralvorix.Tests.PowerShell
{
    // PsRunner keeps its connection caches for the process, so each test uses its own host names.
    public class PsRunnerTests
    {
        /// <summary>
        /// Builds a new credential object for each call, so no test shares one instance.
        /// </summary>
        static SecureCredentials User() => new SecureCredentials("scanuser", "secret");

        [Fact]
        public void LocalTargetRunsTheScriptAndReturnsItsObjects()
        {
            // Two objects are set up for "Get-Volume"; the assertion below needs the items in the
            // same order, C then D.
            StandInHosts.Returns(StandInHosts.Local, "Get-Volume", new { Name = "C" }, new { Name = "D" });

            var result = PsRunner.ConnectAndExecute("localhost", User(), "Get-Volume");

            Assert.Equal(PsTaskStatus.Success, result.Status);
            Assert.Equal(new[] { "C", "D" }, result.Items.Select(item => item.Properties["Name"].Value));
        }

        [Fact]
        public void FirstScriptsErrorDoesNotMarkTheNextScript()
        {
            StandInHosts.Returns(StandInHosts.Local, "Get-Missing", new System.InvalidOperationException("not found"));
            StandInHosts.Returns(StandInHosts.Local, "Get-Disk", new { Name = "F" });
            // failed starts at -1 and is passed by ref; the test checks only the second script's
            // status, not what ends up in failed.
            var failed = -1;

            // One host and one credential set give exactly one host result, which holds one entry
            // per script.
            var result = PsRunner.ConnectAndExecute(new[] { "localhost" }, new[] { User() }, new[] { "Get-Missing", "Get-Disk" }, ref failed).Single();

            // Index 1 is Get-Disk, which runs after Get-Missing threw and must still report
            // success.
            Assert.Equal(PsTaskStatus.Success, result.ScriptResults[1].Status);
        }

        [Fact]
        public void ScriptRunWithACallbackSucceeds()
        {
            StandInHosts.Returns(StandInHosts.Local, "Get-Printer", new { Name = "P" });

            // The callback does nothing; the test exercises the overload that takes a credential
            // array and an event handler.
            var result = PsRunner.ConnectAndExecute("localhost", new[] { User() }, "Get-Printer", (sender, e) => { });

            Assert.Equal(PsTaskStatus.Success, result.Status);
        }

        [Fact]
        public void RemoteHostRefusingHttpsIsReachedOverHttp()
        {
            // The host listens only on 5985, the WinRM HTTP port, and not on 5986, the HTTPS port,
            // so reaching it requires falling back to HTTP.
            StandInHosts.Listen("winrm-http-only", 5985);
            StandInHosts.Returns("winrm-http-only", "Invoke-Command", true);
            StandInHosts.Returns("winrm-http-only", "Get-Volume", new { Name = "E" });

            var result = PsRunner.ConnectAndExecute("winrm-http-only", User(), "Get-Volume");

            Assert.Equal(PsTaskStatus.Success, result.Status);
            Assert.Equal("E", result.Items.Single().Properties["Name"].Value);
        }

        [Fact]
        public void FailedConnectionIsNotRetriedWithinTheCachedWindow()
        {
            // The host is not listening yet, so the first check fails.
            Assert.Equal(PsTaskStatus.PowerShellNotConfiguredForRemoteAccess, PsRunner.CanConnect("winrm-comes-up-later", User()));

            StandInHosts.Listen("winrm-comes-up-later", 5986);

            // The host now listens on 5986, yet the answer is unchanged because the earlier
            // failure is still cached for this host name.
            Assert.Equal(PsTaskStatus.PowerShellNotConfiguredForRemoteAccess, PsRunner.CanConnect("winrm-comes-up-later", User()));
        }

        [Theory]
        [InlineData(5, PsTaskStatus.FailedDueToAccessDenied)]
        [InlineData(53, PsTaskStatus.FailedDueToHostNotFound)]
        [InlineData(12175, PsTaskStatus.SslLibraryError)]
        [InlineData(unchecked((int)0x80090311), PsTaskStatus.NoLogonServersAvailable)]
        [InlineData(unchecked((int)0x80338113), PsTaskStatus.PowerShellRequestedUrlNotAvailable)]
        [InlineData(unchecked((int)0x803381B9), PsTaskStatus.TargetNameNotResolved)]
        public void WinRmErrorCodeBecomesTheMatchingStatus(int errorCode, PsTaskStatus expected)
        {
            // A separate host name for each error code keeps the cached results of different cases
            // apart.
            var host = "winrm-error-" + errorCode;
            StandInHosts.Listen(host, 5986, errorCode);

            Assert.Equal(expected, PsRunner.CanConnect(host, User()));
        }
    }
}
