/*
 * Runs the Windows inventory against a machine described through StandInMachine and checks the
 * records and XML that come out. Each test clears StandInMachine, then either loads a full machine
 * description from the stubs folder or adds single classes and instances. It also writes any
 * registry keys the scan reads. The Scan helper enables only the requested item types and builds
 * WindowsInventoryComputer with its driver, certificate, store and firewall helpers. The registry
 * collection keeps these tests from running in parallel with one another, since StandInMachine and
 * the registry are shared state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using Ralvorix.Echo.Client.BL;
using Ralvorix.Echo.Client.BL.Scanning;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using Ralvorix.Scanning.Helper;
using Ralvorix.Scanning.Windows.CertificateScanning;
using Ralvorix.Scanning.Windows.DriverScanning;
using Ralvorix.Scanning.Windows.FirewallScanning;
using Ralvorix.Scanning.Windows.MsStore;
using Ralvorix.Scanning.Windows.UserScanning;
using Ralvorix.Scanning.Windows.Wmi;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.Enums;
using Xunit;

namespace Ralvorix.Tests.Wmi
{
    /// <summary>
    /// The Windows scan on the WMI stand-in (a described machine) and Mono's registry.
    /// </summary>
    [Collection("registry")]
    public class WindowsScanTests
    {
        /// <summary>
        /// Each requested WaitTimeType becomes an enabled ScannedItemInterval; types not passed are
        /// absent from the config. The result is cast to WindowsScanResult.
        /// </summary>
        private static WindowsScanResult Scan(WindowsScan computerScan, params WaitTimeType[] items)
        {
            var config = new ConfigSettings
            {
                ScannedItemIntervals = items.Select(x => new ScannedItemInterval { ScannedItemIntervalType = x, Mode = ScanItemMode.Enabled }).ToList()
            };
            return (WindowsScanResult)new WindowsInventoryComputer(computerScan, config, new DriverScanner(new WmiScanner()),
                new CertificateScanningService(new X509StoreFactory(), new CertificateScanner()), new MsStoreScanningManager(),
                new FirewallManager(new MuiCacheManagerEmpty())).ScanComputer();
        }

        /// <summary>
        /// Finds the single ScanRecord with the given key in one row of a section. Single throws if
        /// the key is missing or appears twice, so a failed lookup shows up as an exception, not a
        /// null.
        /// </summary>
        private static string Value(WindowsScanResult result, Section section, string key, int row = 0) =>
            result.WmiData[section][row].OfType<ScanRecord>().Single(x => x.Key == key).Value;

        [Fact]
        public void TheDescribedMachineComesOutInTheScanXml()
        {
            // Walks up from the test binary folder until a directory containing stubs is found; at
            // a root, GetDirectoryName gives null and Path.Combine throws.
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(folder, "stubs"))) folder = Path.GetDirectoryName(folder);
            StandInMachine.Clear();
            StandInMachine.Load(Path.Combine(folder, "stubs", "System.Management", "windows-machine.xml"));
            // An Uninstall subkey with a DisplayName is what the software section is expected to
            // report as Wmi Test App.
            using (var app = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\WmiTestApp"))
                app.SetValue("DisplayName", "Wmi Test App");
            // The certificate store gets its own key under SystemCertificates. The X509Store below
            // is then opened by machine name and the lowercased store name.
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\SystemCertificates\WmiTestStore").Close();
            var store = new X509Store(@"\\" + Environment.MachineName + @"\wmiteststore", StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            store.Add(new X509Certificate2(Path.Combine(folder, "stubs", "System.Management", "try-certificate.cer")));
            store.Close();

            // Basic machine data comes from the loaded description through ComputerScanReader, and
            // Scan is called with no item types.
            var computerScan = (WindowsScan)new ComputerScanReader().ScanComputer();
            var xml = new ScanResultSerializer("1.0.0.0").SerializeScanResult(Scan(computerScan));

            // Cleanup runs before the assertions, so the keys are removed even when an assertion
            // fails.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\WmiTestApp");
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\SystemCertificates\WmiTestStore");
            // The serialized XML is searched as plain text, so attribute quoting and self-closing
            // tags must match exactly.
            Assert.Contains("<Description value=\"Microsoft Windows 10 Pro\"/>", xml);
            Assert.Contains("<SerialNumber value=\"CTS-5000-0042\"/>", xml);
            Assert.Contains("<LastknownIP value=\"192.168.50.20\"/>", xml);
            Assert.Contains("<Model value=\"Contoso Desk 5000\"/>", xml);
            Assert.Contains("<softwareName value=\"Wmi Test App\"/>", xml);
            Assert.Contains("<Name value=\"Spooler\"/>", xml);
            Assert.Contains("<NetConnectionID value=\"Ethernet\"/>", xml);
            Assert.Contains("<VolumeName value=\"Windows\"/>", xml);
            Assert.Contains("<DeviceName value=\"Intel(R) Ethernet Connection I219-LM\"/>", xml);
            Assert.Contains("<SubjectName>wintry01.example.test</SubjectName>", xml);
        }

        [Fact]
        public void ACertificateInTwoStoresIsOneEntryWithBothLocations()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(folder, "stubs"))) folder = Path.GetDirectoryName(folder);
            StandInMachine.Clear();
            // Only the Win32_ComputerSystem class is registered, with no instances.
            StandInMachine.AddClass(@"root\cimv2", "Win32_ComputerSystem");
            var certificate = new X509Certificate2(Path.Combine(folder, "stubs", "System.Management", "try-certificate.cer"));
            // The same certificate goes into two stores, each backed by its own SystemCertificates
            // key.
            foreach (var name in new[] { "WmiMergeStoreA", "WmiMergeStoreB" })
            {
                Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\SystemCertificates\" + name).Close();
                var store = new X509Store(@"\\" + Environment.MachineName + @"\" + name.ToLowerInvariant(), StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadWrite);
                store.Add(certificate);
                store.Close();
            }

            // The WindowsScan is built directly rather than through ComputerScanReader, and only
            // certificate scanning is enabled.
            var result = Scan(new WindowsScan { Computername = Environment.MachineName, IsVistaOrHigher = true }, WaitTimeType.WindowsCertificates);

            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\SystemCertificates\WmiMergeStoreA");
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\SystemCertificates\WmiMergeStoreB");
            // Entries are merged by thumbprint: exactly one entry must exist, listing both stores.
            // The store paths are matched by their ending, ignoring case, since the stores were
            // opened with a machine-name prefix.
            var found = Assert.Single(result.WindowsCertificates, x => x.Thumbprint == certificate.Thumbprint);
            Assert.Contains(found.Locations, x => x.Store.EndsWith("wmimergestorea", StringComparison.OrdinalIgnoreCase));
            Assert.Contains(found.Locations, x => x.Store.EndsWith("wmimergestoreb", StringComparison.OrdinalIgnoreCase));
        }

        [Fact]
        public void WmiValuesBecomeScanRecords()
        {
            StandInMachine.Clear();
            // AdapterRAM is a uint of 1073741824 here; the expected output is a different value,
            // taken from the registry.
            StandInMachine.AddInstance(@"root\cimv2", "Win32_VideoController", new Dictionary<string, object>
            {
                ["AdapterRAM"] = 1073741824u, ["Monochrome"] = false, ["PNPDeviceID"] = @"PCI\VEN_10DE&DEV_1C82&SUBSYS_11BF10DE\4&1"
            });
            // The message is 5000 characters long so that any cut shows, and the insertion strings
            // are an array that must be joined.
            StandInMachine.AddInstance(@"root\cimv2", "Win32_ReliabilityRecords", new Dictionary<string, object>
            {
                ["Message"] = new string('m', 5000), ["InsertionStrings"] = new[] { "a", "b" }
            });
            // Two disks with indices 0 and 1; the MSFT_Disk instance below has Number 1 only.
            StandInMachine.AddInstance(@"root\cimv2", "Win32_DiskDrive", new Dictionary<string, object> { ["Index"] = 0u });
            StandInMachine.AddInstance(@"root\cimv2", "Win32_DiskDrive", new Dictionary<string, object> { ["Index"] = 1u });
            StandInMachine.AddInstance(@"root\Microsoft\Windows\Storage", "MSFT_Disk", new Dictionary<string, object> { ["Number"] = 1u, ["BusType"] = (ushort)17 });
            // Only AntivirusEnabled is set here; the asserted DisplayName and
            // onAccessScanningEnabled are produced from it by the scan.
            StandInMachine.AddInstance(@"root\Microsoft\Windows\Defender", "MSFT_MpComputerStatus", new Dictionary<string, object> { ["AntivirusEnabled"] = true });
            const string displayClass = @"SYSTEM\CurrentControlSet\Control\Class\{4d36e968-e325-11ce-bfc1-08002be10318}\0000";
            using (var adapter = Registry.LocalMachine.CreateSubKey(displayClass))
            {
                // MatchingDeviceId equals the start of the controller's PNPDeviceID when case is
                // ignored, which ties this class key to that controller.
                adapter.SetValue("MatchingDeviceId", @"pci\ven_10de&dev_1c82");
                // 6442450944 is 6 × 1073741824 and above the uint maximum of 4294967295, so the
                // asserted value can only come from this QWord.
                adapter.SetValue("HardwareInformation.qwMemorySize", 6442450944L, RegistryValueKind.QWord);
            }

            // Five item types are enabled; nothing at all is registered for Tape.
            var result = Scan(new WindowsScan { IsVistaOrHigher = true, WindowsProducttype = 2 },
                WaitTimeType.Videocontroller, WaitTimeType.ReliabilityRecords, WaitTimeType.Floppy, WaitTimeType.Antivirus, WaitTimeType.Tape);

            Registry.LocalMachine.DeleteSubKeyTree(displayClass);
            // AdapterRAM comes from the registry's 64-bit size; booleans become 1/0, nulls empty.
            Assert.Equal("6442450944", Value(result, Section.VIDEOCONTROLLER, "AdapterRAM"));
            Assert.Equal("0", Value(result, Section.VIDEOCONTROLLER, "Monochrome"));
            Assert.Equal("", Value(result, Section.VIDEOCONTROLLER, "Caption"));
            // 5000 characters come out as 3900, so the message is cut to 3900 characters.
            Assert.Equal(3900, Value(result, Section.RELIABILITYRECORDS, "Message").Length);
            // Array elements are joined with " , ".
            Assert.Equal("a , b", Value(result, Section.RELIABILITYRECORDS, "InsertionStrings"));
            // The storage namespace's bus type joins the disk of the same index only.
            Assert.Equal("17", Value(result, Section.FLOPPY, "BusType", 1));
            Assert.DoesNotContain(result.WmiData[Section.FLOPPY][0].OfType<ScanRecord>(), x => x.Key == "BusType");
            Assert.Equal("Windows Defender", Value(result, Section.ANTIVIRUS, "DisplayName"));
            // This boolean is written as True, while Monochrome above came out as 0, so antivirus
            // records do not use the 1/0 form.
            Assert.Equal("True", Value(result, Section.ANTIVIRUS, "onAccessScanningEnabled"));
            // A class this machine lacks gives an empty section, not a failed scan.
            Assert.Empty(result.WmiData[Section.TAPE]);
        }

        [Fact]
        public void APrinterDriverIsCompletedFromTheRegistryKeyOfItsWholeName()
        {
            StandInMachine.Clear();
            // The Name holds driver name, version and platform separated by commas. The registry
            // key below is built from the platform, "Version-" plus the version number, and the
            // driver name in full, spaces included.
            StandInMachine.AddInstance(@"root\cimv2", "Win32_PrinterDriver", new Dictionary<string, object>
            {
                ["Name"] = "Microsoft Print To PDF,4,Windows x64", ["SupportedPlatform"] = "Windows x64", ["Version"] = 4u
            });
            const string driverKey = @"SYSTEM\CurrentControlSet\Control\Print\Environments\Windows x64\Drivers\Version-4\Microsoft Print To PDF";
            using (var key = Registry.LocalMachine.CreateSubKey(driverKey))
                key.SetValue("DriverVersion", "10.0.19041.1");

            var result = Scan(new WindowsScan { IsVistaOrHigher = true }, WaitTimeType.PrinterDriver);

            Registry.LocalMachine.DeleteSubKeyTree(driverKey);
            // DriverVersion is absent from the WMI instance, so it can only have come from that
            // registry key.
            Assert.Equal("10.0.19041.1", Value(result, Section.PRINTERDRIVER, "DriverVersion"));
        }

        [Fact]
        public void AdvancedSqlServiceSettingsAreKeyedByTheirPropertyNames()
        {
            StandInMachine.Clear();
            // Two rows of the same service. The first has its value in SDDLName with a null
            // AdvToString, and the second has the reverse with a numeric AdvToString.
            StandInMachine.AddInstance(@"root\Microsoft\SqlServer\MSSQLSERVER", "ServerSettingsGeneralFlag", new Dictionary<string, object>
            {
                ["ServiceName"] = "MSSQLSERVER", ["PropertyName"] = "InstanceID", ["SecurityMask"] = 0u, ["SDDLName"] = "MSSQL15.MSSQLSERVER", ["AdvToString"] = null
            });
            StandInMachine.AddInstance(@"root\Microsoft\SqlServer\MSSQLSERVER", "ServerSettingsGeneralFlag", new Dictionary<string, object>
            {
                ["ServiceName"] = "MSSQLSERVER", ["PropertyName"] = "SPLEVEL", ["SecurityMask"] = 1u, ["SDDLName"] = null, ["AdvToString"] = 2u
            });

            // The scope already names the instance's namespace: the stand-in's scope change leaves paths as they are.
            var scope = new ManagementScope(@"\\localhost\root\Microsoft\SqlServer\MSSQLSERVER");
            // The result is keyed by each row's PropertyName.
            var data = new WmiSqlServerManager().GetAdvancedSqlServiceData("MSSQLSERVER", "MSSQLSERVER", scope, new ConnectionOptions());

            Assert.Equal("MSSQL15.MSSQLSERVER", data["InstanceID"]);
            // The numeric AdvToString of 2 comes back as the string "2".
            Assert.Equal("2", data["SPLEVEL"]);
        }

        [Fact]
        public void ALogonEventIsReadFromItsMessageSections()
        {
            StandInMachine.Clear();
            // The Subject and New Logon sections both contain Account Name, Account Domain and
            // Logon ID lines, and New Logon also has Linked Logon ID. The parser has to read each
            // label within its own section.
            StandInMachine.AddInstance(@"root\cimv2", "Win32_NTLogEvent", new Dictionary<string, object>
            {
                ["LogFile"] = "Security", ["EventIdentifier"] = 4624u, ["TimeGenerated"] = "20240311081502.000000-000",
                ["Message"] = "An account was successfully logged on.\r\n\r\nSubject:\r\n\tSecurity ID:\t\tS-1-5-18\r\n\tAccount Name:\t\tWS042$\r\n" +
                              "\tAccount Domain:\t\tCONTOSO\r\n\tLogon ID:\t\t0x3E7\r\n\r\nLogon Information:\r\n\tLogon Type:\t\t2\r\n" +
                              "\tRestricted Admin Mode:\t-\r\n\tVirtual Account:\t\t%%1843\r\n\tElevated Token:\t\t%%1842\r\n\r\n" +
                              "Impersonation Level:\t\t%%1833\r\n\r\nNew Logon:\r\n\tSecurity ID:\t\tS-1-5-21-3623811015-3361044348-30300820-1013\r\n" +
                              "\tAccount Name:\t\tanna\r\n\tAccount Domain:\t\tCONTOSO\r\n\tLogon ID:\t\t0x1F4A2C\r\n\tLinked Logon ID:\t\t0x1F4A5B\r\n" +
                              "\tNetwork Account Name:\t-\r\n\tNetwork Account Domain:\t-\r\n\tLogon GUID:\t\t{5f0e4b2a-7c3d-4e8f-9a1b-2c3d4e5f6a7b}\r\n\r\n" +
                              "Process Information:\r\n\tProcess ID:\t\t0x2c8\r\n\tProcess Name:\t\tC:\\Windows\\System32\\svchost.exe\r\n\r\n" +
                              "Network Information:\r\n\tWorkstation Name:\tWS042\r\n\tSource Network Address:\t127.0.0.1\r\n\tSource Port:\t\t0\r\n\r\n" +
                              "Detailed Authentication Information:\r\n\tLogon Process:\t\tUser32 \r\n\tAuthentication Package:\tNegotiate\r\n" +
                              "\tTransited Services:\t-\r\n\tPackage Name (NTLM only):\t-\r\n\tKey Length:\t\t0\r\n\r\n" +
                              "This event is generated when a logon session is created. It is generated on the computer that was accessed."
            });

            // The one event must give exactly one login record.
            var login = Assert.Single(new UserScanner().GetUserLoginEventLogsInternal(new ManagementScope(@"\\.\root\cimv2")));

            Assert.Equal("WS042$", login.Subject.AccountName);
            // 0x3E7 is Subject's Logon ID and New Logon's is 0x1F4A2C, so reading the label from
            // the wrong section fails here.
            Assert.Equal("0x3E7", login.Subject.LogonId);
            Assert.Equal(2, login.LoginInformation.LogonType);
            Assert.True(login.LoginInformation.ElevatedToken);
            // Impersonation Level sits outside any indented section and is kept as its raw token
            // text.
            Assert.Equal("%%1833", login.ImpersonationLevel);
            Assert.Equal("anna", login.NewLogon.NewLogonAccountName);
            // The linked ID must not be confused with the Logon ID line in the same section.
            Assert.Equal("0x1F4A5B", login.NewLogon.NewLogonLinkedLogonId);
            // The backslashes of the process path are kept as they are.
            Assert.Equal(@"C:\Windows\System32\svchost.exe", login.ProcessInformation.ProcessName);
            Assert.Equal("127.0.0.1", login.NetworkInformation.SourceNetworkAddress);
            Assert.Equal("Negotiate", login.DetailedAuthenticationInformation.AuthenticationPackage);
        }
    }
}
