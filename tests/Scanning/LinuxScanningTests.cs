/*
 * Tests the Linux scan pipeline over ScriptedShell: a full Debian machine, a host without
 * dmidecode, an AIX asset, and the validators that turn shell and sudo messages into exceptions.
 * Machine maps each command line to its output; longer outputs come from LinuxOutputs.
 * NewLinuxScanning builds the LinuxScanning object graph with its parsers, validators and
 * orchestrators, sharing some instances. SshScanTests also reuses that graph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Scanning.Linux;
using Ralvorix.Scanning.Linux.Commands;
using Ralvorix.Scanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.Orchestrators;
using Ralvorix.Scanning.Linux.Orchestrators.Common;
using Ralvorix.Scanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Parsers.Common;
using Ralvorix.Scanning.Linux.Validators;
using Ralvorix.Scanning.Linux.WebCalls;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Scanning.Enums;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.DateSources;
using Xunit;

namespace Ralvorix.Tests.Scanning
{
    public class LinuxScanningTests
    {
        /// <summary>
        /// The command keys must match the scanner's command text exactly, including quoting,
        /// spacing and parentheses, or that command gets no scripted output.
        /// </summary>
        private static readonly Dictionary<string, string> Machine = new Dictionary<string, string>
        {
            ["uname -n"] = "testhost",
            ["uname -s"] = "Linux",
            ["cat /etc/*release"] = "PRETTY_NAME=\"Debian GNU/Linux 12 (bookworm)\"\nNAME=\"Debian GNU/Linux\"\nVERSION_ID=\"12\"",
            ["cat /proc/meminfo"] = "MemTotal:       16280312 kB\nMemFree:         9410000 kB",
            ["cut -d. -f1 /proc/uptime"] = "86400",
            ["command -v dmidecode"] = "/usr/sbin/dmidecode",
            ["/usr/sbin/dmidecode -t 0"] = LinuxOutputs.DmidecodeBios,
            ["/usr/sbin/dmidecode -t 1"] = LinuxOutputs.DmidecodeSystem,
            ["/usr/sbin/dmidecode -t 17"] = LinuxOutputs.DmidecodeMemory,
            ["(lspci -vm)"] = LinuxOutputs.LspciVm,
            ["lscpu"] = LinuxOutputs.Lscpu,
            ["/sbin/ip a"] = LinuxOutputs.IpA,
            ["ip route show table all"] = LinuxOutputs.IpRoute,
            ["df -TkP"] = "Filesystem     Type  1024-blocks     Used Available Capacity Mounted on\n/dev/nvme0n1p2 ext4    490617784 81234560 384392600      18% /",
            ["lsblk -J -b -d -o NAME,SIZE,STATE,HCTL,MAJ:MIN,HOTPLUG,MODEL,SERIAL,VENDOR,REV,TYPE"] = LinuxOutputs.Lsblk,
            ["dpkg-query -f '${Package}|${Version}|${Architecture}|${binary:Summary}|${Installed-Size}\\n' -W"] = LinuxOutputs.DpkgQuery,
            ["cat /etc/login.defs | grep -E '\\b(UID_MIN|UID_MAX)\\b' | grep '[0-9]'"] = LinuxOutputs.LoginDefs,
            ["cat /etc/passwd"] = LinuxOutputs.Passwd,
            ["getent group"] = LinuxOutputs.Group,
            ["lastlog"] = LinuxOutputs.Lastlog,
        };

        [Fact]
        public void ScanLinuxLocalFillsTheSectionsFromTheCommands()
        {
            var result = Scan(new ScriptedShell(Machine));

            // OsRelease comes from PRETTY_NAME, and TotalMemory keeps the "kB" unit from the
            // MemTotal line.
            Assert.Equal(("testhost", "Debian GNU/Linux 12 (bookworm)", "16280312 kB"), (result.System.NetworkNodeHostname, result.System.OsRelease, result.System.TotalMemory));
            // Uptime is 86400, the whole seconds produced by "cut -d. -f1 /proc/uptime", returned
            // as a long.
            Assert.Equal(("LENOVO", "PF1ABCDE", 86400L), (result.Bios.Vendor, result.System.Serial, result.Uptime));
            Assert.False(result.DmidecodeNotInstalled);
            // At least one memory device parsed from dmidecode type 17 reports "8 GB".
            Assert.Contains(result.MemoryDevices, m => m.Size == "8 GB");
            // The single physical processor reports eight logical cores, taken from the lscpu
            // output.
            Assert.Equal(8, Assert.Single(result.PhysicalProcessors).NumberOfLogicalCores);
            Assert.Equal("Ethernet controller", Assert.Single(result.PciCards).Type);
            // The interface address comes from "ip a" and the gateway from the route table output.
            Assert.Contains(result.NetworkDetections, n => n.Name == "eth0" && n.Ip4 == "192.168.1.50" && n.Gateway == "192.168.1.1");
            Assert.Contains("52:54:00:12:34:56", result.MacAddresses);
            Assert.Contains(result.HardDisks, d => d.MountedOn == "/");
            // lsblk is run with -d, so only the whole disk nvme0n1 is listed, not its partitions.
            Assert.Equal("nvme0n1", Assert.Single(result.PhysicalHardDisks).Name);
            Assert.Contains(result.Software, s => s.SoftwareUni.SoftwareName == "openssh-server");
            Assert.Contains(result.Users, u => u.UserName == "alice");
            Assert.Contains(result.Groups, g => g.Name == "sudo");
            Assert.Contains(result.UserLogons, l => l.UserName == "root");
            // SectionInfos records the System section as scanned.
            Assert.Contains(result.SectionInfos, s => s.SectionScanned && s.LinuxSection == Service.Domain.Linux.Enums.LinuxSection.System);
        }

        [Fact]
        public void WithoutDmidecodeTheSmbiosSectionsStayEmpty()
        {
            // Only the host name is scripted, so the "command -v dmidecode" check finds no path.
            var result = Scan(new ScriptedShell(new Dictionary<string, string> { ["uname -n"] = "testhost" }));

            // Without dmidecode the SMBIOS parts stay empty, but the scan still completes with the
            // asset name.
            Assert.True(result.DmidecodeNotInstalled);
            Assert.Null(result.Bios.Vendor);
            Assert.Empty(result.MemoryDevices);
            Assert.Equal("testhost", result.AssetName);
        }

        [Fact]
        public void AnAixHostWithoutSmbiosToolsIsStillScanned()
        {
            var shell = new ScriptedShell(new Dictionary<string, string> { ["uname -n"] = "aixhost" });
            // The asset is flagged as AIX and given no dmidecode output; the scan must still
            // return a result with the host name.
            var result = NewLinuxScanning().ScanLinuxLocal(shell, new TestLinuxAsset { IsAix = true }, null, ScanType.Regular, Enumerable.Empty<string>());

            Assert.Equal("aixhost", result.AssetName);
            Assert.Null(result.Bios.Vendor);
        }

        [Fact]
        public void ValidatorsTurnShellAndSudoMessagesIntoTheirExceptions()
        {
            var common = new CommonCommandsValidator();
            var system = new SystemCommandsValidator(common);
            var smbios = new SmbiosCommandsCommonValidator(common);
            // Each helper result has status 1; which exception is thrown depends on the message
            // text.
            CommandResult Output(string text) => new CommandResult { Output = text, StatusCode = 1 };

            // A "command not found" message gives LinuxCommandNotFoundException.
            Assert.Throws<LinuxCommandNotFoundException>(() => smbios.ValidateDmidecodeCommand(Output("bash: line 1: dmidecode: command not found"), "alice"));
            // "Sorry, try again" after the sudo prompt gives LinuxInvalidSudoPasswordException.
            Assert.Throws<LinuxInvalidSudoPasswordException>(() => system.ValidateSudoTest(Output("[sudo] password for alice: Sorry, try again."), "alice"));
            // A "not in the sudoers file" message gives LinuxSudoersException.
            Assert.Throws<LinuxSudoersException>(() => system.ValidateSudoTest(Output("alice is not in the sudoers file.  This incident will be reported."), "alice"));
            // The tty message from sudo gives LinuxTtyException.
            Assert.Throws<LinuxTtyException>(() => smbios.ValidateCheckSmbiosPath(Output("sudo: sorry, you must have a tty to run sudo"), "alice", "/usr/sbin/dmidecode"));
            // "/dev/mem: Permission denied" with status 1 gives LinuxInvalidStatusCodeException.
            Assert.Throws<LinuxInvalidStatusCodeException>(() => smbios.ValidateCheckSmbiosPath(Output("/dev/mem: Permission denied"), "alice", "/usr/sbin/dmidecode"));
        }

        private static LinuxScanResult Scan(IDataSource shell)
        {
            // Uses a default TestLinuxAsset, null for the fourth argument, a Regular scan and an
            // empty string list.
            return NewLinuxScanning().ScanLinuxLocal(shell, new TestLinuxAsset(), null, ScanType.Regular, Enumerable.Empty<string>());
        }

        /// <summary>
        /// The graph LinuxInventoryComputer builds.
        /// </summary>
        internal static LinuxScanning NewLinuxScanning()
        {
            // One CommonCommandsValidator is shared by every validator in the graph.
            var common = new CommonCommandsValidator();
            // This single SmbiosCommandsCommon is shared by SystemCommands and by the Baseboard,
            // SMBIOS, Bios, Enclosure, memory and Processor orchestrators.
            var smbiosCommon = new SmbiosCommandsCommon(new SmbiosCommandsParsersCommon(), new SmbiosCommandsCommonValidator(common));
            // The same processor validator is used by both PrtconfCommandCommon and
            // MachinfoCommandCommon and by ProcessorCommands.
            var processorValidator = new ProcessorCommandsValidator(common);
            var systemParser = new SystemParser();
            // fileInfo is shared by SoftwareOrchestrator and FileInfoOrchestrator.
            var fileInfo = new FileInfoCommands(new FileInfoParser(), new FileInfoCommandsValidator(common));
            // Arguments are positional and follow LinuxScanning's constructor order. Both
            // date-dependent parsers get a DummyDateTimeService.
            var scanning = new LinuxScanning(
                new PciCardOrchestrator(new PciCardCommands(new PciCardParser(new PciCardParsersCommon()), new PciCardCommandsValidator(common))),
                new GraphicsCardOrchestrator(new GraphicsCardCommands(new GraphicsCardParser(new PciCardParsersCommon()), new GraphicsCardCommandsValidator(common))),
                new HardDiskOrchestrator(new HardDiskCommands(new HardDiskParser(), new HardDiskCommandsValidator(common))),
                new OpticalDriveOrchestrator(new OpticalDriveCommands(new OpticalDriveParser(new HalCommandParsersCommon()), new HalCommandsCommon(), new OpticalDriveCommandsValidator(common))),
                new SoftwareOrchestrator(new SoftwareCommands(new SoftwareParser(new DummyDateTimeService()), new SoftwareCommandsValidator(common)), fileInfo),
                new VolumeOrchestrator(new VolumeCommands(new VolumeParser(new HalCommandParsersCommon()), new HalCommandsCommon(), new VolumeCommandsValidator(common))),
                new SoundCardOrchestrator(new SoundCardCommands(new SoundCardParser(new HalCommandParsersCommon(), new PciCardParsersCommon()), new HalCommandsCommon(), new SoundCardCommandsValidator(common))),
                new SystemOrchestrator(new SystemCommands(systemParser, new HalCommandsCommon(), new PrtconfCommandCommon(processorValidator), new MachinfoCommandCommon(processorValidator), smbiosCommon, new SystemCommandsValidator(common)), new SystemWebCalls(systemParser)),
                new NetworkDetectionOrchestrator(new NetworkDetectionCommands(new NetworkDetectionParser())),
                new BaseboardOrchestrator(new BaseboardCommands(smbiosCommon, new BaseboardParser())),
                new SmbiosCommandsOrchestrator(smbiosCommon),
                new BiosOrchestrator(new BiosCommands(smbiosCommon, new BiosParser(new DummyDateTimeService()), common)),
                new EnclosureOrchestrator(new EnclosureCommands(smbiosCommon, new EnclosureParser())),
                new MemoryControllerOrchestrator(new MemoryControllerCommands(smbiosCommon, new MemoryControllerParser())),
                new MemoryDeviceOrchestrator(new MemoryDeviceCommands(smbiosCommon, new MemoryDeviceParser())),
                new MemoryModuleOrchestrator(new MemoryModuleCommands(smbiosCommon, new MemoryModuleParser())),
                new ProcessorOrchestrator(new ProcessorCommands(smbiosCommon, new ProcessorParser(), new PrtconfCommandCommon(processorValidator), new MachinfoCommandCommon(processorValidator), processorValidator)),
                new FileInfoOrchestrator(fileInfo),
                new UserOrchestrator(new UserCommands(new UserParser(), new UserCommandsValidator(common))),
                new GroupOrchestrator(new GroupCommands(new GroupParser(), new GroupCommandsValidator(common))),
                new UserLogonOrchestrator(new UserLogonCommands(new UserLogonParser())),
                new SshOrchestrator(),
                new DnsOrchestrator());
            return scanning;
        }
    }
}
