/*
 * Creates the registry keys that cleanup and .NET version detection read, runs the code under
 * test, and then removes or restores what it added. Both tests share the "registry" collection, so
 * xUnit does not run them in parallel with each other.
 */
using Microsoft.Win32;
using Ralvorix.Echo.Shared.Tools;
using Xunit;

namespace Ralvorix.Tests.Agent
{
    /// <summary>
    /// Mono keeps the registry under /etc/mono/registry; the keys every Windows has are made here,
    /// as the README's start steps make them.
    /// </summary>
    [Collection("registry")]
    public class RegistryTests
    {
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services";
        private const string NdpKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";

        [Fact]
        public void RegistryCleanupRemovesStaleAgentVersionsAndKeepsTheCurrentOne()
        {
            using (var services = Registry.LocalMachine.CreateSubKey(ServicesKey))
            {
                // A versioned agent service key older than the one passed to the cleanup, which is
                // expected to be deleted; the current version and an unrelated service must
                // remain.
                services.CreateSubKey(Constants.AGENT_SERVICE_NAME + "0.9.0.0").Close();
                services.CreateSubKey(Constants.AGENT_SERVICE_NAME + "1.0.0.0").Close();
                services.CreateSubKey("otherservice").Close();
            }

            RegistryCleanup.RemoveStaleRegistryKeys("1.0.0.0");

            // Reopened: Mono drops the handle of a key that another RegistryKey on it has closed.
            using (var services = Registry.LocalMachine.OpenSubKey(ServicesKey, true))
            {
                var names = services.GetSubKeyNames();
                Assert.DoesNotContain(Constants.AGENT_SERVICE_NAME + "0.9.0.0", names);
                Assert.Contains(Constants.AGENT_SERVICE_NAME + "1.0.0.0", names);
                Assert.Contains("otherservice", names);
                // The surviving keys are deleted here so that later runs start from the same
                // registry state.
                services.DeleteSubKeyTree(Constants.AGENT_SERVICE_NAME + "1.0.0.0");
                services.DeleteSubKeyTree("otherservice");
            }
        }

        [Fact]
        public void DotNetVersionUtilsReadsTheReleaseNumber()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(NdpKey))
            {
                // The existing Release value is saved first and put back after the asserts, or
                // deleted if there was none.
                var previous = key.GetValue("Release");
                key.SetValue("Release", 528040);
                var utils = new DotNetVersionUtils();

                Assert.True(utils.IsValidVersion(528040));
                Assert.False(utils.IsValidVersion(533320));
                Assert.Equal("4.8", utils.GetVersionByRegistryVersion(528040));
                Assert.Equal("4.7.2", utils.GetVersionByRegistryVersion(461814));
                // A release number below every known one gives this text instead of a version.
                Assert.Equal("No 4.5 or later version detected", utils.GetVersionByRegistryVersion(1));

                if (previous == null) key.DeleteValue("Release");
                else key.SetValue("Release", previous);
            }
        }
    }
}
