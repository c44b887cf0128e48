/*
 * Holds fixed Linux command outputs for scanning tests, a DataSource subclass whose ExecuteCommand
 * answers from a dictionary of such outputs, and a plain ILinux implementation. A test maps each
 * command string to one of these constants and builds a ScriptedShell over that map. The code
 * under test then runs its commands through the shell. A command missing from the map gets a
 * not-found message and exit code 127, which lets tests cover absent tools.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Tests.Scanning
{
    /// <summary>
    /// Command outputs as a Debian host prints them (dmidecode and lspci from a laptop).
    /// </summary>
    internal static class LinuxOutputs
    {
        /// <summary>
        /// Records are separated by a blank line and each key from its value by a tab; the Device
        /// key appears twice per record, first for the slot address and then for the device name.
        /// </summary>
        public const string LspciVm = "Device:\t00:02.0\nClass:\tVGA compatible controller\nVendor:\tIntel Corporation\nDevice:\tUHD Graphics 620\nSVendor:\tLenovo\nSDevice:\tThinkPad T480\nRev:\t07\n\n" +
                                      "Device:\t00:1f.6\nClass:\tEthernet controller\nVendor:\tIntel Corporation\nDevice:\tEthernet Connection (4) I219-V\nSVendor:\tLenovo\nSDevice:\tThinkPad T480\nRev:\t21\n";

        /// <summary>
        /// Prepended to every dmidecode constant, so a parser must skip these lines before the
        /// first Handle line.
        /// </summary>
        public const string DmidecodeHeader = "# dmidecode 3.4\nGetting SMBIOS data from sysfs.\nSMBIOS 3.0.0 present.\n\n";
        public const string DmidecodeBios = DmidecodeHeader + "Handle 0x000B, DMI type 0, 24 bytes\nBIOS Information\n\tVendor: LENOVO\n\tVersion: N24ET56W (1.31 )\n\tRelease Date: 02/19/2020\n\tAddress: 0xE0000\n\tRuntime Size: 128 kB\n\tROM Size: 16 MB\n";
        public const string DmidecodeSystem = DmidecodeHeader + "Handle 0x000C, DMI type 1, 27 bytes\nSystem Information\n\tManufacturer: LENOVO\n\tProduct Name: 20L5000AUS\n\tVersion: ThinkPad T480\n\tSerial Number: PF1ABCDE\n\tUUID: 8c3a1f2e-1111-2222-3333-444455556666\n\tWake-up Type: Power Switch\n\tSKU Number: LENOVO_MT_20L5\n";
        /// <summary>
        /// The second Memory Device is an empty slot: its widths read Unknown and its Size reads No
        /// Module Installed instead of a number with a unit.
        /// </summary>
        public const string DmidecodeMemory = DmidecodeHeader + "Handle 0x0003, DMI type 17, 40 bytes\nMemory Device\n\tTotal Width: 64 bits\n\tData Width: 64 bits\n\tSize: 8 GB\n\tLocator: ChannelA-DIMM0\n\tType: DDR4\n\tSpeed: 2400 MT/s\n\tManufacturer: Samsung\n\n" +
                                                "Handle 0x0004, DMI type 17, 40 bytes\nMemory Device\n\tTotal Width: Unknown\n\tData Width: Unknown\n\tSize: No Module Installed\n\tLocator: ChannelB-DIMM0\n";
        public const string DmidecodeChassis = DmidecodeHeader + "Handle 0x000F, DMI type 3, 34 bytes\nChassis Information\n\tManufacturer: LENOVO\n\tType: Notebook\n\tLock: Not Present\n\tVersion: None\n\tSerial Number: PF1ABCDE\n\tAsset Tag: No Asset Information\n\tBoot-up State: Safe\n\tSecurity Status: None\n";
        /// <summary>
        /// The second module is an empty socket whose sizes read Not Installed and whose speed and
        /// type read Unknown.
        /// </summary>
        public const string DmidecodeMemoryModules = DmidecodeHeader + "Handle 0x0007, DMI type 6, 12 bytes\nMemory Module Information\n\tSocket Designation: A1\n\tBank Connections: 2\n\tCurrent Speed: 60 ns\n\tType: DIMM SDRAM\n\tInstalled Size: 512 MB (Single-bank Connection)\n\tEnabled Size: 512 MB (Single-bank Connection)\n\tError Status: OK\n\n" +
                                                       "Handle 0x0008, DMI type 6, 12 bytes\nMemory Module Information\n\tSocket Designation: A2\n\tBank Connections: None\n\tCurrent Speed: Unknown\n\tType: Unknown\n\tInstalled Size: Not Installed\n\tEnabled Size: Not Installed\n\tError Status: OK\n";

        /// <summary>
        /// The header has a space inside Mounted on, and sizes are in 1024-byte blocks; the udev
        /// row shows 0 used and 0%.
        /// </summary>
        public const string DfKp = "Filesystem     1024-blocks     Used Available Capacity Mounted on\nudev               8041564        0   8041564       0% /dev\n/dev/nvme0n1p2   490617784 81234560 384392600      18% /\n/dev/nvme0n1p1      523248     5972    517276       2% /boot/efi\n";
        /// <summary>
        /// JSON with sizes in bytes and several null fields; the disk has no vendor or revision and
        /// the rom device has no serial.
        /// </summary>
        public const string Lsblk = "{\n   \"blockdevices\": [\n      {\"name\":\"nvme0n1\", \"size\":512110190592, \"state\":\"live\", \"hctl\":null, \"maj:min\":\"259:0\", \"hotplug\":false, \"model\":\"SAMSUNG MZVLB512HAJQ-000L7\", \"serial\":\"S3W8NX0M123456\", \"vendor\":null, \"rev\":null, \"type\":\"disk\"},\n      {\"name\":\"sr0\", \"size\":1073741312, \"state\":\"running\", \"hctl\":\"1:0:0:0\", \"maj:min\":\"11:0\", \"hotplug\":true, \"model\":\"DVD-RAM\", \"serial\":null, \"vendor\":\"HL-DT-ST\", \"rev\":\"1.00\", \"type\":\"rom\"}\n   ]\n}";

        /// <summary>
        /// Keys and values are separated by tabs, with an extra space before the UID_MIN value,
        /// giving a UID range of 1000 to 60000.
        /// </summary>
        public const string LoginDefs = "UID_MIN\t\t\t 1000\nUID_MAX\t\t\t60000";
        /// <summary>
        /// Seven colon-separated fields per line; only alice has a UID inside the LoginDefs range,
        /// and her comment field ends in commas.
        /// </summary>
        public const string Passwd = "root:x:0:0:root:/root:/bin/bash\ndaemon:x:1:1:daemon:/usr/sbin:/usr/sbin/nologin\nalice:x:1000:1000:Alice Example,,,:/home/alice:/bin/bash\n";
        /// <summary>
        /// The sudo group lists bob, who has no Passwd entry, and the string has no trailing
        /// newline.
        /// </summary>
        public const string Group = "root:x:0:\nsudo:x:27:alice,bob\nalice:x:1000:";
        /// <summary>
        /// Fixed-width columns; the daemon row has empty Port and From columns and a
        /// never-logged-in marker, and the alice row has an empty From column.
        /// </summary>
        public const string Lastlog = "Username         Port     From                                       Latest\nroot             pts/0    192.168.1.20                              Mon Dec 11 10:22:33 +0000 2023\ndaemon                                                              **Never logged in**\nalice            tty2                                               Tue Jan  2 08:05:09 +0100 2024\n";

        /// <summary>
        /// Two interfaces; only eth0 has an inet6 line, and each address line is followed by an
        /// indented lifetime line.
        /// </summary>
        public const string IpA = "1: lo: <LOOPBACK,UP,LOWER_UP> mtu 65536 qdisc noqueue state UNKNOWN group default qlen 1000\n    link/loopback 00:00:00:00:00:00 brd 00:00:00:00:00:00\n    inet 127.0.0.1/8 scope host lo\n       valid_lft forever preferred_lft forever\n" +
                                  "2: eth0: <BROADCAST,MULTICAST,UP,LOWER_UP> mtu 1500 qdisc fq_codel state UP group default qlen 1000\n    link/ether 52:54:00:12:34:56 brd ff:ff:ff:ff:ff:ff\n    inet 192.168.1.50/24 brd 192.168.1.255 scope global eth0\n       valid_lft forever preferred_lft forever\n    inet6 fe80::5054:ff:fe12:3456/64 scope link \n       valid_lft forever preferred_lft forever\n";
        /// <summary>
        /// Newer ifconfig layout, with inet and netmask on one line and the hardware address on an
        /// ether line.
        /// </summary>
        public const string IfconfigA = "eth0: flags=4163<UP,BROADCAST,RUNNING,MULTICAST>  mtu 1500\n        inet 192.168.1.5  netmask 255.255.255.0  broadcast 192.168.1.255\n        inet6 fe80::20c:29ff:fe3a:1b2c  prefixlen 64  scopeid 0x20<link>\n        ether 00:0c:29:3a:1b:2c  txqueuelen 1000  (Ethernet)\n        RX packets 10234  bytes 9876543 (9.4 MiB)\n        RX errors 0  dropped 0  overruns 0  frame 0\n        TX packets 5678  bytes 456789 (446.0 KiB)\n        TX errors 0  dropped 0 overruns 0  carrier 0  collisions 0\n\n" +
                                       "lo: flags=73<UP,LOOPBACK,RUNNING>  mtu 65536\n        inet 127.0.0.1  netmask 255.0.0.0\n        inet6 ::1  prefixlen 128  scopeid 0x10<host>\n        loop  txqueuelen 1000  (Local Loopback)\n        RX packets 120  bytes 9600 (9.3 KiB)\n        RX errors 0  dropped 0  overruns 0  frame 0\n        TX packets 120  bytes 9600 (9.3 KiB)\n        TX errors 0  dropped 0 overruns 0  carrier 0  collisions 0\n\n";
        /// <summary>
        /// Same interfaces, addresses and hardware address as IfconfigA, written in the older
        /// layout with inet addr:, Mask: and HWaddr labels.
        /// </summary>
        public const string IfconfigAOld = "eth0      Link encap:Ethernet  HWaddr 00:0c:29:3a:1b:2c  \n          inet addr:192.168.1.5  Bcast:192.168.1.255  Mask:255.255.255.0\n          inet6 addr: fe80::20c:29ff:fe3a:1b2c/64 Scope:Link\n          UP BROADCAST RUNNING MULTICAST  MTU:1500  Metric:1\n          RX packets:10234 errors:0 dropped:0 overruns:0 frame:0\n          TX packets:5678 errors:0 dropped:0 overruns:0 carrier:0\n          collisions:0 txqueuelen:1000 \n          RX bytes:9876543 (9.4 MiB)  TX bytes:456789 (446.0 KiB)\n\n" +
                                          "lo        Link encap:Local Loopback  \n          inet addr:127.0.0.1  Mask:255.0.0.0\n          inet6 addr: ::1/128 Scope:Host\n          UP LOOPBACK RUNNING  MTU:65536  Metric:1\n          RX packets:120 errors:0 dropped:0 overruns:0 frame:0\n          TX packets:120 errors:0 dropped:0 overruns:0 carrier:0\n          collisions:0 txqueuelen:1000 \n          RX bytes:9600 (9.3 KiB)  TX bytes:9600 (9.3 KiB)\n\n";
        /// <summary>
        /// Each route line ends with a space before the newline; the first line names the default
        /// gateway.
        /// </summary>
        public const string IpRoute = "default via 192.168.1.1 dev eth0 \n192.168.1.0/24 dev eth0 proto kernel scope link src 192.168.1.50 \n";

        /// <summary>
        /// Five pipe-separated fields per package; the openssh-server version carries an epoch
        /// prefix with a colon.
        /// </summary>
        public const string DpkgQuery = "adduser|3.134|all|add and remove users and groups|686\nbash|5.2.15-2+b2|amd64|GNU Bourne Again SHell|7164\nopenssh-server|1:9.2p1-2+deb12u3|amd64|secure shell (SSH) server|1996\n";
        /// <summary>
        /// Seven lines per package, and each package is followed by two blank lines; the date and
        /// description lines contain spaces.
        /// </summary>
        public const string Rpm = "bash\n5.1.8\n6.el9\nx86_64\nTue 14 Nov 2023 10:13:20 AM UTC\nThe GNU Bourne Again shell\n1699956800\n\n\nopenssl\n3.0.7\n24.el9\nx86_64\nTue 14 Nov 2023 10:15:00 AM UTC\nUtilities from the general purpose cryptography library with TLS implementation\n1699956900\n\n\n";

        /// <summary>
        /// Labels are padded with spaces after the colon; CPU(s) 8 equals 2 threads per core times
        /// 4 cores per socket times 1 socket.
        /// </summary>
        public const string Lscpu = "Architecture:            x86_64\nCPU op-mode(s):          32-bit, 64-bit\nByte Order:              Little Endian\nCPU(s):                  8\nOn-line CPU(s) list:     0-7\nVendor ID:               GenuineIntel\nModel name:              Intel(R) Core(TM) i5-8350U CPU @ 1.70GHz\nCPU family:              6\nModel:                   142\nThread(s) per core:      2\nCore(s) per socket:      4\nSocket(s):               1\nStepping:                10\nCPU max MHz:             3600.0000\nCPU min MHz:             400.0000\nBogoMIPS:                3799.90\nL2 cache:                1 MiB (4 instances)\nNUMA node0 CPU(s):       0-7\n";
        /// <summary>
        /// Two processor blocks with different physical ids; the second omits cpu family, model,
        /// stepping and cpu MHz.
        /// </summary>
        public const string CpuInfo = "processor\t: 0\nvendor_id\t: GenuineIntel\ncpu family\t: 6\nmodel\t\t: 85\nmodel name\t: Intel(R) Xeon(R) Gold 6130 CPU @ 2.10GHz\nstepping\t: 4\ncpu MHz\t\t: 2100.000\nphysical id\t: 0\nsiblings\t: 2\ncpu cores\t: 1\n\n" +
                                      "processor\t: 1\nvendor_id\t: GenuineIntel\nmodel name\t: Intel(R) Xeon(R) Gold 6130 CPU @ 2.10GHz\nphysical id\t: 1\nsiblings\t: 2\ncpu cores\t: 1\n";
    }

    /// <summary>
    /// A shell whose commands answer with the given outputs and exit code 0; any other command
    /// answers as sh does when it is not installed (output on the SSH channel, exit code 127).
    /// </summary>
    internal class ScriptedShell : DataSource
    {
        /// <summary>
        /// Maps a bare command, without the exit-code suffix, to its output; the dictionary from
        /// the test is kept by reference, so later changes to it are seen.
        /// </summary>
        private readonly Dictionary<string, string> _outputs;

        public ScriptedShell(Dictionary<string, string> outputs) : base(null, "tester", "localhost")
        {
            _outputs = outputs;
        }

        /// <summary>
        /// Every command passed in must end with the suffix, because it is cut off by length alone:
        /// uname -a followed by the suffix becomes uname -a.
        /// </summary>
        public override string ExecuteCommand(string command)
        {
            // RunCommand appends ";printf "\n%d\n" $?" so that the exit code is the last line.
            command = command.Substring(0, command.Length - ";printf \"\\n%d\\n\" $?".Length);
            // The lookup uses the comparer of the supplied dictionary; an unmapped lscpu returns
            // sh: 1: lscpu: not found followed by a line holding 127.
            return _outputs.TryGetValue(command, out var output) ? output + "\n0" : "sh: 1: " + command + ": not found\n127";
        }
    }

    /// <summary>
    /// All properties are settable without checks, so a test can describe any target; all but
    /// SshPort start at null or false.
    /// </summary>
    internal class TestLinuxAsset : ILinux
    {
        public string IpAddress { get; set; }
        public string SerialNumber { get; set; }
        public string HttpTitle { get; set; }
        public bool IsSolaris { get; set; }
        public bool IsAix { get; set; }
        /// <summary>
        /// Defaults to 22 so tests that never set a port still get the standard SSH port.
        /// </summary>
        public int SshPort { get; set; } = 22;
    }
}
