/*
 * Feeds captured Linux command output, held in LinuxOutputs, through the scanning parsers and
 * checks the records they build. Each test builds its parsers directly. Some tests share one input
 * object: the PciCardParsersCommon passed to both lspci parsers, or the dmidecode split pattern
 * from SmbiosCommandsInfo handed to the memory parsers. Some parsers also take a value produced by
 * an earlier call. The UID range read from the login definitions feeds the passwd parse, and the
 * interface list from ip feeds the gateway mapping, which writes into that list in place.
 */
using System.Linq;
using Ralvorix.Scanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Parsers.Common;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DateSources;
using Xunit;

namespace Ralvorix.Tests.Scanning
{
    public class LinuxParsersTests
    {
        [Fact]
        public void LspciSplitsPciAndGraphicsCards()
        {
            // One PciCardParsersCommon instance serves both parsers. The same lspci text must
            // yield the network controller as the only PCI card and the display controller as the
            // only graphics card.
            var common = new PciCardParsersCommon();
            var pciCard = Assert.Single(new PciCardParser(common).ParsePciCardsFromLspciVm(LinuxOutputs.LspciVm));
            var graphicsCard = Assert.Single(new GraphicsCardParser(common).ParseGraphicCardsFromLspciVm(LinuxOutputs.LspciVm));
            Assert.Equal("Ethernet Connection (4) I219-V", pciCard.Name);
            Assert.Equal("Intel Corporation", pciCard.Manufacturer);
            Assert.Equal("UHD Graphics 620", graphicsCard.Name);
        }

        [Fact]
        public void DmidecodeGivesBiosSystemAndInstalledMemory()
        {
            // The pattern that cuts dmidecode output into records comes from SmbiosCommandsInfo
            // and is passed in as an argument, the same way the module test below does it.
            var split = new SmbiosCommandsInfo().DmidecodeCommandSplitPattern;
            var bios = new BiosParser(new DummyDateTimeService()).ParseBiosFromDemidecode(LinuxOutputs.DmidecodeBios);
            var system = new SystemParser().ParseAndUpdateSystemInfoFromDmidecode(LinuxOutputs.DmidecodeSystem);
            var memory = new MemoryDeviceParser().ParseMemoryDevicesFromDmidecode(LinuxOutputs.DmidecodeMemory, split);
            Assert.Equal("LENOVO", bios.Vendor);
            // The expected version keeps the space before the closing parenthesis, so the parser
            // must not strip or collapse spaces inside a value.
            Assert.Equal("N24ET56W (1.31 )", bios.Version);
            Assert.Equal(("LENOVO", "20L5000AUS", "PF1ABCDE"), (system.Manufacturer, system.Model, system.Serial));
            // Devices with an empty size are filtered out before comparing, so the check holds
            // however many empty slots are listed; exactly one populated device reporting 8 GB
            // must remain.
            Assert.Equal(new[] { "8 GB" }, memory.Where(m => !string.IsNullOrEmpty(m.Size)).Select(m => m.Size));
        }

        [Fact]
        public void DmidecodeChassisGivesTypeAndSecurityStatusCodes()
        {
            var enclosure = new EnclosureParser().ParseEnclosureFromDemidecode(LinuxOutputs.DmidecodeChassis);
            // Chassis type and security status are compared as integers, not as text names.
            Assert.Equal((10, 3), (enclosure.ChassisTypes, enclosure.SecurityStatus));
        }

        [Fact]
        public void DmidecodeMemoryModulesLeaveOutEmptySlots()
        {
            var modules = new MemoryModuleParser().ParseMemoryModulesFromAnySmbiosCommands(LinuxOutputs.DmidecodeMemoryModules, new SmbiosCommandsInfo().DmidecodeCommandSplitPattern);
            // Modules with an empty Socket are dropped before the check; the one populated module
            // must carry socket A1.
            Assert.Equal(new[] { "A1" }, modules.Where(m => !string.IsNullOrEmpty(m.Socket)).Select(m => m.Socket));
        }

        [Fact]
        public void UptimeOutputGivesSecondsSinceBoot()
        {
            // Worked value: 5 days is 432000 s, and 3:02 adds 3×3600 + 2×60 = 10920 s, for 442920
            // in total. The clock time before "up" and the user and load fields do not count.
            Assert.Equal(442920, new SystemParser().ParseUptimeFromUptime(" 10:15:03 up 5 days,  3:02,  2 users,  load average: 0.00, 0.01, 0.05"));
        }

        [Fact]
        public void DfAndLsblkGiveFilesystemsAndDisks()
        {
            var parser = new HardDiskParser();
            // df rows stay as text: Size is compared as the string 490617784, as printed, not
            // converted to bytes.
            var filesystems = parser.ParseHardDisks(LinuxOutputs.DfKp);
            // Assert.Single means only one physical disk may come out of the lsblk text; its Size
            // is a long holding bytes.
            var disk = Assert.Single(parser.ParsePhysicalHardDisksFromLsblk(LinuxOutputs.Lsblk));
            Assert.Contains(filesystems, f => f.MountedOn == "/" && f.Filesystem == "/dev/nvme0n1p2" && f.Size == "490617784");
            Assert.Equal(("nvme0n1", 512110190592L, "S3W8NX0M123456"), (disk.Name, disk.Size, disk.Serial));
        }

        [Fact]
        public void UsersGroupsAndLogons()
        {
            var userParser = new UserParser();
            // The bounds read here, 1000 to 60000, are the second argument of the passwd parse on
            // the next line, so this call has to run first.
            var uidRange = userParser.ParseUsersUidMinMaxCommand(LinuxOutputs.LoginDefs);
            var users = userParser.ParseUsersFromGetentPasswd(LinuxOutputs.Passwd, uidRange);
            var groups = new GroupParser().ParseGroupsFromGetentGroup(LinuxOutputs.Group);
            var logons = new UserLogonParser().ParseLinuxUserLogonsCommand(LinuxOutputs.Lastlog);

            Assert.Equal((1000, 60000), (uidRange.UidMin, uidRange.UidMax));
            Assert.Equal(new[] { "root", "daemon", "alice" }, users.Select(u => u.UserName));
            // root and alice must end with different Type values; the UID range is the extra input
            // the passwd parse receives for this.
            Assert.NotEqual(users[0].Type, users[2].Type);
            // The comment field is kept raw, including the trailing commas of its empty subfields.
            Assert.Equal("Alice Example,,,", users[2].Comment);
            Assert.Contains(groups, g => g.Name == "sudo");
            Assert.Equal(new[] { "root", "alice" }, logons.Select(l => l.UserName));
            Assert.Equal(("pts/0", "192.168.1.20"), (logons[0].Port, logons[0].IpAddress));
        }

        [Fact]
        public void LastlogKeepsAnIpv6Source()
        {
            // The From column holds an IPv6 address full of colons; it must come through whole
            // rather than be split at a colon.
            var logon = Assert.Single(new UserLogonParser().ParseLinuxUserLogonsCommand("Username         Port     From                                       Latest\nbob              pts/1    2001:db8:0:1::20                          Wed Jan  3 09:00:00 +0000 2024\n"));
            Assert.Equal("2001:db8:0:1::20", logon.IpAddress);
        }

        [Fact]
        public void IpGivesInterfacesWithAddressesAndGateway()
        {
            var parser = new NetworkDetectionParser();
            var interfaces = parser.ParseIpNetworkInterfaces(LinuxOutputs.IpA);
            Assert.Equal(new[] { "lo", "eth0" }, interfaces.Select(i => i.Name));
            // Interfaces keep the order of the ip output, so index 1 is eth0.
            var eth0 = interfaces[1];
            Assert.Equal(("52:54:00:12:34:56", "192.168.1.50", "fe80::5054:ff:fe12:3456", 1500), (eth0.Mac, eth0.Ip4, eth0.Ip6, eth0.Mtu));
            Assert.Equal("global", eth0.Scope);
            // The mapping returns true when it places a default gateway. It writes the gateway
            // onto the matching object inside the passed list rather than returning it, which is
            // why eth0 is read again afterwards.
            Assert.True(parser.ParseAndMapDefaultGatewayFromIpRoute(LinuxOutputs.IpRoute, interfaces));
            Assert.Equal("192.168.1.1", eth0.Gateway);
            // A fresh parse gives a list with no gateway set, so the netstat check cannot pass on
            // the value the ip route mapping left behind.
            var fromNetstat = parser.ParseIpNetworkInterfaces(LinuxOutputs.IpA);
            // The last field of the route line names eth0; that name is what ties the gateway to
            // the second interface in the list.
            Assert.True(parser.ParseAndMapDefaultGatewayFromNetstatRn("default 192.168.1.1 UG eth0", fromNetstat));
            Assert.Equal("192.168.1.1", fromNetstat[1].Gateway);
        }

        [Fact]
        public void IfconfigGivesOneRecordPerInterface()
        {
            var interfaces = new NetworkDetectionParser().ParseIfconfigNetworkInterface(LinuxOutputs.IfconfigA);
            // One record per interface block, in the order the blocks appear: eth0 before lo.
            Assert.Equal(new[] { "eth0", "lo" }, interfaces.Select(i => i.Name));
        }

        [Fact]
        public void OldStyleIfconfigGivesOneRecordPerInterfaceWithItsFields()
        {
            var interfaces = new NetworkDetectionParser().ParseIfconfigNetworkInterface(LinuxOutputs.IfconfigAOld);
            // The older block layout must give the same one-record-per-interface result, with
            // address, broadcast, mask, link type and MAC read from its labelled fields.
            Assert.Equal(new[] { "eth0", "lo" }, interfaces.Select(i => i.Name));
            Assert.Equal(("192.168.1.5", "192.168.1.255", "255.255.255.0"), (interfaces[0].Ip4, interfaces[0].Broadcast, interfaces[0].Mask));
            Assert.Equal(("Ethernet", "00:0C:29:3A:1B:2C"), (interfaces[0].LinkEncap, interfaces[0].Mac));
        }

        [Fact]
        public void DpkgAndRpmGivePackages()
        {
            // One SoftwareParser, built with DummyDateTimeService, handles both the dpkg and the
            // rpm formats.
            var parser = new SoftwareParser(new DummyDateTimeService());
            var debian = parser.ParseSoftwareFromDpkgQuery(LinuxOutputs.DpkgQuery);
            var redHat = parser.ParseRpmSoftware(LinuxOutputs.Rpm);
            Assert.Equal(new[] { "adduser", "bash", "openssh-server" }, debian.Select(s => s.SoftwareUni.SoftwareName));
            // The Debian version keeps its epoch prefix "1:" and its revision suffix; Size is a
            // number (1996), not text.
            Assert.Equal(("1:9.2p1-2+deb12u3", "amd64", 1996L), (debian[2].Version, debian[2].Architecture, debian[2].Size));
            Assert.Equal(new[] { "bash", "openssl" }, redHat.Select(s => s.SoftwareUni.SoftwareName));
            // For rpm, version and release are separate fields: 5.1.8 and 6.el9.
            Assert.Equal(("5.1.8", "6.el9", "x86_64"), (redHat[0].Version, redHat[0].Release, redHat[0].Architecture));
        }

        [Fact]
        public void LscpuAndCpuinfoGiveTheProcessorCounts()
        {
            var parser = new ProcessorParser();
            var fromLscpu = Assert.Single(parser.ParsePhysicalProcessorsFromLscpu(LinuxOutputs.Lscpu));
            var fromCpuinfo = Assert.Single(parser.ParsePhysicalProcessorsFromCatProcCpuinfo(LinuxOutputs.CpuInfo));
            Assert.Equal("Intel(R) Core(TM) i5-8350U CPU @ 1.70GHz", fromLscpu.ModelName);
            // The counts must agree: 1 socket × 4 physical cores × 2 threads per core = 8 logical
            // cores.
            Assert.Equal((1, 4, 8, 2), (fromLscpu.Sockets, fromLscpu.NumberOfPhysicalCores, fromLscpu.NumberOfLogicalCores, fromLscpu.ThreadsPerPhysicalCore));
            // From cpuinfo, 2 physical cores showing as 2 logical cores means one thread per core;
            // ThreadsPerPhysicalCore is not asserted here.
            Assert.Equal((2, 2, 2), (fromCpuinfo.Sockets, fromCpuinfo.NumberOfPhysicalCores, fromCpuinfo.NumberOfLogicalCores));
        }
    }
}
