/*
 * Writes registry keys, runs one RegistryConfigManager reader on them and checks the records it
 * returns. Each test deletes its keys before asserting. Cases cover uninstall entries in machine
 * and user hives, product keys stored as DigitalProductId bytes, typed values read as text, mapped
 * drives and EDID monitor data, and Internet Explorer toolbars and helper objects named from their
 * CLSID entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Numerics;
using Microsoft.Win32;
using Ralvorix.Echo.Client.BL;
using Ralvorix.Echo.Client.BL.Scanning.Windows;
using Ralvorix.Echo.Server.Domain.Model;
using Ralvorix.Scanning.Windows.MsStore;
using Xunit;

namespace Ralvorix.Tests.Wmi
{
    /// <summary>
    /// RegistryConfigManager on keys made here in Mono's registry (Mono gives key names in lower case).
    /// </summary>
    [Collection("registry")]
    public class RegistryConfigManagerTests
    {
        private readonly RegistryConfigManager manager = new RegistryConfigManager();

        /// <summary>
        /// Opens or creates key under root and writes alternating name/value pairs, so the array
        /// needs an even length; with no pairs it just creates the empty key.
        /// </summary>
        private static void Fill(RegistryKey root, string key, params object[] namesAndValues)
        {
            using (var k = root.CreateSubKey(key))
                for (var i = 0; i < namesAndValues.Length; i += 2) k.SetValue((string)namesAndValues[i], namesAndValues[i + 1]);
        }

        [Fact]
        public void SoftwareListsEachVisibleUninstallEntryOnce()
        {
            // A is a full entry and A2 repeats its name and version, Hidden is marked
            // SystemComponent, NoName lacks DisplayName, and User sits in the hive of the SID
            // given as LoggedOnUserSID below.
            const string uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
            Fill(Registry.LocalMachine, uninstall + "WmiTestA", "DisplayName", "Wmi Test A", "DisplayVersion", "1.0", "Publisher", "Tester", "WindowsInstaller", 1);
            Fill(Registry.LocalMachine, uninstall + "WmiTestA2", "DisplayName", "Wmi Test A", "DisplayVersion", "1.0");
            Fill(Registry.LocalMachine, uninstall + "WmiTestHidden", "DisplayName", "Wmi Test Hidden", "SystemComponent", 1);
            Fill(Registry.LocalMachine, uninstall + "WmiTestNoName", "DisplayVersion", "2.0");
            Fill(Registry.Users, @"S-1-5-21-9\" + uninstall + "WmiTestUser", "DisplayName", "Wmi Test User");
            // Clearing StandInMachine first keeps classes added by other tests out of this scan.
            StandInMachine.Clear();
            StandInMachine.AddClass(@"root\cimv2", "Win32_OperatingSystem");

            var software = manager.GetAllSoftware(new ConfigSettings(), new WindowsScan { LoggedOnUserSID = "S-1-5-21-9" },
                new MsStoreScanningManager(), new ManagementScope(@"\\localhost\root\cimv2"), new ConnectionOptions());

            // Keys are removed before any assert, so a failing assert does not leave them behind
            // for later tests.
            foreach (var key in new[] { "WmiTestA", "WmiTestA2", "WmiTestHidden", "WmiTestNoName" }) Registry.LocalMachine.DeleteSubKeyTree(uninstall + key);
            Registry.Users.DeleteSubKeyTree("S-1-5-21-9");
            // A and A2 share name and version, so exactly one record is expected, carrying A's
            // installer flag and publisher.
            var a = Assert.Single(software, x => x.SoftwareName == "Wmi Test A");
            Assert.True(a.IsWindowsInstaller);
            Assert.Equal("Tester", a.SoftwarePublisher);
            // The hidden entry and the entry without a display name must both be left out.
            Assert.DoesNotContain(software, x => x.SoftwareName == "Wmi Test Hidden" || x.Version == "2.0");
            // The entry found under the logged-on user's hive is flagged as belonging to the
            // current user.
            Assert.True(Assert.Single(software, x => x.SoftwareName == "Wmi Test User").IsCurrentUser);
        }

        [Fact]
        public void SerialsAreReadFromEachVariationAndProductKeysDecoded()
        {
            const string productKey = "BCDFG-HJKMP-QRTVW-XY234-6789B";
            // The 25 key characters are read as base-24 digits over the 24-letter alphabet into
            // one number; 24^25 is below 2^115, so its first 15 little-endian bytes hold it all.
            var number = productKey.Replace("-", "").Aggregate(BigInteger.Zero, (n, c) => n * 24 + "BCDFGHJKMPQRTVWXY2346789".IndexOf(c));
            var digitalProductId = new byte[164];
            // Those bytes go at offset 52 of a 164-byte DigitalProductId, where the manager is
            // expected to decode them back into the dashed key.
            number.ToByteArray().Take(15).ToArray().CopyTo(digitalProductId, 52);
            Fill(Registry.LocalMachine, @"SOFTWARE\WmiTestSerials\A", "DigitalProductId", digitalProductId, "ProductID", "00330-1");
            // Variation B stores a plain string instead of bytes, which is expected back
            // unchanged.
            Fill(Registry.LocalMachine, @"SOFTWARE\WmiTestSerials\B", "DigitalProductId", "PLAIN-SERIAL");
            var config = new ConfigSettings();
            // With Variations set, each subkey under Regkey (A and B) is read, and SerialID names
            // the value giving ProductId.
            config.SerialsList.Add(new ScanSerials { Product = "Wmi Test", Regkey = @"SOFTWARE\WmiTestSerials", Value = "DigitalProductId", SerialID = "ProductID", Variations = true });

            var serials = manager.GetSerialNumbers(config, new WindowsScan());

            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\WmiTestSerials");
            // Sorting makes the check independent of subkey enumeration order.
            Assert.Equal(new[] { productKey, "PLAIN-SERIAL" }, serials.Select(x => x.ProductSerial).OrderBy(x => x));
            Assert.Equal("00330-1", serials.Single(x => x.ProductSerial == productKey).ProductId);
        }

        [Fact]
        public void ConfiguredValuesAreReadAsText()
        {
            // A multi-string, a binary and a DWORD value, each expected back as text.
            Fill(Registry.LocalMachine, @"SOFTWARE\WmiTestValues", "Multi", new[] { "a", "b" }, "Bin", new byte[] { 1, 171 }, "Number", 7);
            var config = new ConfigSettings();
            // Missing names an absent value and HKLM is an abbreviated root; only three results
            // are expected, so neither entry yields a record.
            foreach (var (root, value) in new[] { ("HKEY_LOCAL_MACHINE", "Multi"), ("HKEY_LOCAL_MACHINE", "Bin"), ("HKEY_LOCAL_MACHINE", "Number"), ("HKEY_LOCAL_MACHINE", "Missing"), ("HKLM", "Number") })
                config.RegistryList.Add(new ScanRegistry { Rootkey = root, KeyName = @"SOFTWARE\WmiTestValues", ValueName = value });

            var values = manager.GetRegistry(config, new WindowsScan());

            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\WmiTestValues");
            // Multi-string parts are joined with newlines, bytes 1 and 171 become hex pairs with
            // dashes, and the DWORD becomes its decimal text.
            Assert.Equal(new[] { "a" + Environment.NewLine + "b", "01-AB", "7" }, values.Select(x => x.Value));
        }

        [Fact]
        public void MappedDrivesAndMonitorsComeFromTheirKeys()
        {
            Fill(Registry.Users, @"S-1-5-21-8\Network\Z", "RemotePath", @"\\files\share", "UserName", @"CORP\bob");
            Fill(Registry.Users, @"S-1-5-21-8\Network\Y", "RemotePath", @"\\files\home");
            var edid = new byte[128];
            edid[8] = 0x10; edid[9] = 0xAC;                       // DEL
            // Bytes 12 to 15 hold the serial as a little-endian 32-bit number, expected back as
            // hex 12345678.
            BitConverter.GetBytes(0x12345678u).CopyTo(edid, 12);
            edid[16] = 2; edid[17] = 30;                          // week 2 of 2020
            // Descriptor blocks start at 54 and 72; tag 0xFC at offset 3 marks the model name and
            // 0xFF the serial, with text from offset 5 ending at a newline and padded with spaces.
            edid[57] = 0xFC; System.Text.Encoding.ASCII.GetBytes("U2419H\n      ").CopyTo(edid, 59);
            edid[75] = 0xFF; System.Text.Encoding.ASCII.GetBytes("ABC123\n      ").CopyTo(edid, 77);
            // The EDID value sits under DISPLAY, then device id, then instance, then Device
            // Parameters, the depth at which the manager looks for it.
            Fill(Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Enum\DISPLAY\DELA0B8\5&1\Device Parameters", "EDID", edid);

            var drives = manager.Getmappeddrives(new ConfigSettings(), new WindowsScan { Userdomain = "PC", Username = "alice" });
            var monitor = manager.GetMonitorSerial(new ConfigSettings(), new WindowsScan()).Single(x => x.SerialNumber == "ABC123");

            Registry.Users.DeleteSubKeyTree("S-1-5-21-8");
            Registry.LocalMachine.DeleteSubKeyTree(@"SYSTEM\CurrentControlSet\Enum\DISPLAY\DELA0B8");
            var z = drives.Single(x => x.DriveLetter == "Z");
            Assert.Equal(("CORP", "bob", @"\\files\share"), (z.UserDomain, z.UserName, z.RemotePath));
            var y = drives.Single(x => x.DriveLetter == "Y");
            Assert.Equal(("PC", "alice"), (y.UserDomain, y.UserName));
            Assert.Equal("DEL", monitor.VesaManufacturer);
            Assert.Equal("U2419H", monitor.Model);
            Assert.Equal("12345678", monitor.SerialHex);
            // Year byte 30 plus 1990 gives 2020, and week 2 becomes 1 January plus seven days.
            Assert.Equal(new DateTime(2020, 1, 8), monitor.ManufactureDate);
        }

        [Fact]
        public void InternetExplorerAddOnsAreNamedFromTheirClass()
        {
            const string bar = "{11111111-0000-0000-0000-000000000001}", helper = "{11111111-0000-0000-0000-000000000002}";
            // Toolbars are listed as value names under one key, helper objects as subkeys; each
            // name comes from the default value of the matching CLSID key in ClassesRoot.
            Fill(Registry.LocalMachine, @"SOFTWARE\Microsoft\Internet Explorer\Toolbar", bar, new byte[] { 1 });
            Fill(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects\" + helper);
            Fill(Registry.ClassesRoot, @"CLSID\" + bar, "", "Wmi Test Bar");
            Fill(Registry.ClassesRoot, @"CLSID\" + helper, "", "Wmi Test Helper");

            var bars = manager.LSIEBars(new ConfigSettings(), new WindowsScan());
            var helpers = manager.LSIEBHO(new ConfigSettings(), new WindowsScan());

            // Only the test value is removed, so any other toolbar entries under the shared key
            // remain.
            Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Toolbar", true).DeleteValue(bar);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects\" + helper);
            Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\" + bar);
            Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\" + helper);
            Assert.Equal("Wmi Test Bar", bars.Single(x => x.ClsId == bar).Name);
            // The helper's CLSID comes from a subkey name, which may come back lower-cased, so it
            // is matched without regard to case.
            Assert.Equal("Wmi Test Helper", helpers.Single(x => x.ClsId.Equals(helper, StringComparison.OrdinalIgnoreCase)).Name);
        }
    }
}
