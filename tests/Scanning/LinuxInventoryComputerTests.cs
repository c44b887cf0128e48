/*
 * Runs LinuxInventoryComputer end to end over canned shell output and then serializes the result.
 * The settings add one file path and switch off software scanning. The test checks that both
 * settings shape the scan result and that the host name reaches the JSON.
 */
using System.Collections.Generic;
using Ralvorix.Echo.Client.BL;
using Ralvorix.Echo.Client.BL.Scanning;
using Ralvorix.Echo.Client.BL.Scanning.Model.Linux;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.Linux;
using Xunit;

namespace Ralvorix.Tests.Scanning
{
    /// <summary>
    /// The agent's Linux scan as EchoClient runs it: LinuxInventoryComputer over a data source,
    /// with the configuration's file paths and item intervals, then the JSON that is sent.
    /// </summary>
    public class LinuxInventoryComputerTests
    {
        [Fact]
        public void TheScanFollowsTheConfigurationAndIsSentAsJson()
        {
            // Commands are keyed by their exact text: the cd and stat lines are the ones run for
            // the configured "/srv" path.
            var shell = new ScriptedShell(new Dictionary<string, string>
            {
                ["uname -n"] = "agenthost",
                ["df -TkP"] = "Filesystem     Type  1024-blocks     Used Available Capacity Mounted on\n/dev/vda1      ext4    490617784 81234560 384392600      18% /",
                ["dpkg-query -f '${Package}|${Version}|${Architecture}|${binary:Summary}|${Installed-Size}\\n' -W"] = LinuxOutputs.DpkgQuery,
                ["cd '/srv' && echo $?"] = "0",
                ["stat -c 'OWNER:%U' '/srv'"] = "OWNER:root",
                ["stat -c 'SIZE:%s' '/srv'"] = "SIZE:4096",
            });
            var settings = new ConfigSettings();
            settings.LinuxFileScanningPaths.Add(new Ralvorix.Echo.Server.Domain.Model.LinuxFileScanning { FilePath = "/srv" });
            // Software scanning is set to DoNotScan, so Software stays empty even though
            // dpkg-query output is scripted.
            settings.ScannedItemIntervals.Add(new ScannedItemInterval { Id = (int)WaitTimeType.UnixSoftware, Mode = ScanItemMode.DoNotScan });

            var result = (LinuxScanResult)new LinuxInventoryComputer(settings).ScanComputer(shell);
            var json = new ScanResultSerializer("1.0").SerializeScanResult(result);

            Assert.Empty(result.Software);
            var file = Assert.Single(result.FileInfos);
            // Owner and size come from the "OWNER:" and "SIZE:" stat lines, with the prefixes
            // removed.
            Assert.Equal(("root", 4096), (file.Owner, file.Size));
            var disk = Assert.Single(result.HardDisks);
            Assert.Equal(("/dev/vda1", "ext4"), (disk.Filesystem, disk.Type));
            // The host name from "uname -n" appears under NetworkNodeHostname in the JSON.
            Assert.Contains("\"NetworkNodeHostname\":\"agenthost\"", json);
        }
    }
}
