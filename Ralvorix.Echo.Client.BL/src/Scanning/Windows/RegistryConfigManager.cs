/*
 * Builds the Windows inventory sections that live in the registry. Software comes from the
 * Uninstall key in each HKLM view and then the logged-on user's hive, with Store apps appended
 * last. Configured values and serials are tried in the 64-bit view before the 32-bit one, and the
 * first hit is kept. Monitors are decoded from raw EDID bytes, and mapped drives are read from
 * every loaded user profile. The class keeps no state, and each call opens and disposes its own
 * keys, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using Microsoft.Win32;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.IScanning.MsStore;
using Ralvorix.Service.Logging;
using Monitor = Ralvorix.Echo.Client.BL.Scanning.Model.Monitor;

namespace Ralvorix.Echo.Client.BL.Scanning.Windows
{
    /// <summary>
    /// Reads the registry sections of a Windows inventory on the local machine: installed software,
    /// the configured registry values and serials, monitors, mapped drives and the Internet
    /// Explorer add-ons. A section that cannot be read gives what was read before the failure.
    /// </summary>
    public class RegistryConfigManager
    {
        /// <summary>
        /// The path is relative, so the same path serves both machine-wide entries (opened under
        /// each HKLM view) and per-user entries (opened under HKEY_USERS\SID).
        /// </summary>
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        /// <summary>
        /// This alphabet has 24 characters, and DecodeProductKey uses each base-24 remainder (0 to
        /// 23) as an index into it.
        /// </summary>
        private const string ProductKeyDigits = "BCDFGHJKMPQRTVWXY2346789";

        /// <summary>
        /// Sources are read in order: HKLM 64-bit view, then the 32-bit view, then the user hive.
        /// Because AddSoftware skips a name and version already listed, an entry present in both
        /// views is kept once, from the first view that had it.
        /// </summary>
        public List<SoftwareInfo> GetAllSoftware(IConfigSettings configSettings, WindowsScan computerScan, IMsStoreScanningManager msStoreScanningManager, ManagementScope scope, ConnectionOptions connectionOptions)
        {
            var result = new List<SoftwareInfo>();
            foreach (var view in Views())
            {
                using (var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                {
                    AddSoftware(root, false, result);
                }
            }

            // Registry.Users.OpenSubKey returns null when that user's hive is not loaded, so the
            // per-user pass is then skipped.
            if (!string.IsNullOrEmpty(computerScan.LoggedOnUserSID))
            {
                using (var user = Registry.Users.OpenSubKey(computerScan.LoggedOnUserSID))
                {
                    if (user != null) AddSoftware(user, true, result);
                }
            }

            // The Store scan's progress messages go to the debug log. An exception from it is not
            // caught here, so GetAllSoftware then returns nothing.
            var outcome = msStoreScanningManager.ScanMsStoreApps(scope, connectionOptions, computerScan.LoggedOnUserSID, message => Logger.Debug(message));
            // Store apps are appended without the name-and-version check. Their install date
            // becomes an eight-digit year-month-day string, and both IsMsStore and IsCurrentUser
            // are set.
            result.AddRange(outcome.Results.Select(app => new SoftwareInfo
            {
                SoftwareName = app.SoftwareName,
                SoftwarePublisher = app.SoftwarePublisher,
                Version = app.SoftwareVersion,
                InstallDate = app.InstallDate.ToString("yyyyMMdd"),
                InstallLocation = app.InstallLocation,
                IsMsStore = true,
                IsCurrentUser = true
            }));
            return result;
        }

        /// <summary>
        /// One entry per named, visible uninstall key; the same name and version is listed once.
        /// </summary>
        private static void AddSoftware(RegistryKey root, bool currentUser, List<SoftwareInfo> result)
        {
            using (var uninstall = root.OpenSubKey(UninstallKey))
            {
                // A root without an Uninstall key adds nothing.
                if (uninstall == null) return;
                foreach (var name in uninstall.GetSubKeyNames())
                {
                    // The try is per subkey, so a key that throws (for example on access denied)
                    // drops only that entry and the loop goes on.
                    try
                    {
                        using (var key = uninstall.OpenSubKey(name))
                        {
                            // If the subkey fails to open, key is null, displayName is null, and
                            // the continue on the next line is reached before key is used.
                            var displayName = key?.GetValue("DisplayName") as string;
                            // GetValue returns a REG_DWORD as a boxed int, so Equals(…, 1) matches
                            // a DWORD 1 but not a string "1".
                            if (string.IsNullOrWhiteSpace(displayName) || Equals(key.GetValue("SystemComponent"), 1)) continue;
                            var version = key.GetValue("DisplayVersion") as string ?? string.Empty;
                            // A missing DisplayVersion counts as an empty string, so two
                            // versionless entries with the same name collapse into one.
                            if (result.Exists(x => x.SoftwareName == displayName && x.Version == version)) continue;
                            // IsOrphaned is true only when a probe path is resolved and no file
                            // exists there; a null probe path leaves the entry not orphaned.
                            var probeFile = InstallEvidence.ResolveProbeFile(key.GetValue("DisplayIcon") as string, key.GetValue("UninstallString") as string);
                            result.Add(new SoftwareInfo
                            {
                                SoftwareName = displayName,
                                SoftwarePublisher = key.GetValue("Publisher") as string ?? string.Empty,
                                Version = version,
                                InstallDate = key.GetValue("InstallDate") as string,
                                InstallLocation = key.GetValue("InstallLocation") as string,
                                IsWindowsInstaller = Equals(key.GetValue("WindowsInstaller"), 1),
                                IsCurrentUser = currentUser,
                                IsOrphaned = probeFile != null && !File.Exists(probeFile)
                            });
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Debug($"Uninstall key {name} could not be read: {e.Message}");
                    }
                }
            }
        }

        /// <summary>
        /// Entries whose root name is not recognised, or whose value is not found in any view, are
        /// dropped, so the result can be shorter than RegistryList. The value name is stored as
        /// SubKey.
        /// </summary>
        public List<RegistryInfo> GetRegistry(IConfigSettings configSettings, WindowsScan computerScan)
        {
            var result = new List<RegistryInfo>();
            foreach (var item in configSettings.RegistryList)
            {
                var value = ReadValue(item.Rootkey, item.KeyName, item.ValueName);
                if (value != null)
                {
                    result.Add(new RegistryInfo { RootKey = item.Rootkey, Key = item.KeyName, SubKey = item.ValueName, Value = value });
                }
            }
            return result;
        }

        /// <summary>
        /// Reads each configured serial under HKLM; with Variations, under every subkey of the
        /// configured key. A binary value is decoded as a product key.
        /// </summary>
        public List<SerialInfo> GetSerialNumbers(IConfigSettings configSettings, WindowsScan computerScan)
        {
            var result = new List<SerialInfo>();
            foreach (var serial in configSettings.SerialsList)
            {
                // A key present in both views is read twice; the product-and-serial check below
                // keeps one copy.
                foreach (var view in Views())
                {
                    using (var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                    using (var key = root.OpenSubKey(serial.Regkey))
                    {
                        if (key == null) continue;
                        // With Variations, each direct subkey gives a full path from the root, for
                        // example Regkey\Sub1. The paths are then opened from root, not from key.
                        var keys = serial.Variations ? key.GetSubKeyNames().Select(x => serial.Regkey + "\\" + x).ToList() : new List<string> { serial.Regkey };
                        foreach (var path in keys)
                        {
                            using (var variation = root.OpenSubKey(path))
                            {
                                // If a variation fails to open, raw and productSerial are null and
                                // the entry is skipped, so the variation.GetValue call below never
                                // runs on null.
                                var raw = variation?.GetValue(serial.Value);
                                // A byte array shorter than 67 bytes decodes to null and is
                                // skipped like a missing value.
                                var productSerial = raw is byte[] bytes ? DecodeProductKey(bytes) : raw?.ToString();
                                if (string.IsNullOrEmpty(productSerial) || result.Exists(x => x.ProductName == serial.Product && x.ProductSerial == productSerial)) continue;
                                // ProductId is null when the SerialID value is absent.
                                result.Add(new SerialInfo { ProductName = serial.Product, ProductId = variation.GetValue(serial.SerialID)?.ToString(), ProductSerial = productSerial });
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The product key kept in bytes 52 to 66 of a DigitalProductId, in base 24.
        /// </summary>
        private static string DecodeProductKey(byte[] digitalProductId)
        {
            // Bytes 52 to 66 must exist, so at least 67 bytes are needed.
            if (digitalProductId.Length < 67) return null;
            // ToArray makes a copy because the loop below divides these 15 bytes in place; the
            // caller's array is left as it was.
            var key = digitalProductId.Skip(52).Take(15).ToArray();
            // The 29 characters are 25 key digits plus 4 dashes, giving five groups of five.
            var chars = new char[29];
            // The string is filled right to left. Each digit pass divides the whole 15-byte number
            // by 24 and writes the remainder as the next lower digit.
            for (var i = 28; i >= 0; i--)
            {
                // Positions 5, 11, 17 and 23 (where i+1 is a multiple of 6) hold dashes and
                // consume no division.
                if ((i + 1) % 6 == 0)
                {
                    chars[i] = '-';
                    continue;
                }
                var current = 0;
                // This is long division from the most significant byte (index 14) down. current
                // stays below 24 between steps, so (current << 8) | byte stays below 6144. For
                // example, key[14] = 50 leaves 2 in the byte and carries 2, and the next step
                // divides 2*256 + key[13].
                for (var j = 14; j >= 0; j--)
                {
                    current = (current << 8) | key[j];
                    key[j] = (byte)(current / 24);
                    current %= 24;
                }
                chars[i] = ProductKeyDigits[current];
            }
            return new string(chars);
        }

        /// <summary>
        /// Monitors from the EDID that Windows keeps for each display it has seen.
        /// </summary>
        public List<Monitor> GetMonitorSerial(IConfigSettings configSettings, WindowsScan computerScan)
        {
            // Displays are listed by instance, not collapsed, so the same monitor on two ports
            // appears twice.
            var result = new List<Monitor>();
            using (var display = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\DISPLAY"))
            {
                if (display == null) return result;
                foreach (var model in display.GetSubKeyNames())
                {
                    using (var modelKey = display.OpenSubKey(model))
                    {
                        // A model key that fails to open gives an empty list, so
                        // modelKey.OpenSubKey is not reached on null.
                        foreach (var instance in modelKey?.GetSubKeyNames() ?? new string[0])
                        {
                            using (var parameters = modelKey.OpenSubKey(instance + @"\Device Parameters"))
                            {
                                // ReadEdid reads up to byte 125, so EDID blocks shorter than the
                                // 128-byte base block are skipped.
                                if (parameters?.GetValue("EDID") is byte[] edid && edid.Length >= 128)
                                {
                                    result.Add(ReadEdid(edid, $@"DISPLAY\{model}\{instance}", model));
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        private static Monitor ReadEdid(byte[] edid, string deviceId, string model)
        {
            // Bytes 8 and 9, big-endian, hold three 5-bit letters, where 1 means 'A'. For example,
            // 1091 = 1<<10 | 2<<5 | 3 gives "ABC".
            var maker = (edid[8] << 8) | edid[9];
            // SerialHex is bytes 12 to 15 as a UInt32 in the machine's byte order, printed as 8
            // hex digits. The date starts at 1 January of year 1990 + byte 17 and adds (week - 1)
            // * 7 days, so byte 16 = 3 adds 14 days. The Max keeps week 0 from going negative.
            var monitor = new Monitor
            {
                PNPDEviceID = deviceId,
                DeviceId = deviceId,
                KeyManufacturer = model,
                VesaManufacturer = new string(new[] { (char)('A' - 1 + ((maker >> 10) & 31)), (char)('A' - 1 + ((maker >> 5) & 31)), (char)('A' - 1 + (maker & 31)) }),
                SerialHex = BitConverter.ToUInt32(edid, 12).ToString("X8"),
                ManufactureDate = new DateTime(1990 + edid[17], 1, 1).AddDays(Math.Max(0, edid[16] - 1) * 7)
            };
            // The four descriptors name the model (0xFC) and the serial number (0xFF).
            for (var offset = 54; offset <= 108; offset += 18)
            {
                // Descriptors that start with two zero bytes hold text. A descriptor with a
                // nonzero first pair is a timing block and is skipped.
                if (edid[offset] != 0 || edid[offset + 1] != 0) continue;
                // The 13 text bytes are cut at the first newline and trimmed of padding spaces.
                var text = Encoding.ASCII.GetString(edid, offset + 5, 13).Split('\n')[0].Trim();
                // The tag is byte 3 of the descriptor; a later descriptor with the same tag
                // overwrites an earlier one.
                if (edid[offset + 3] == 0xFC) monitor.Model = text;
                if (edid[offset + 3] == 0xFF) monitor.SerialNumber = text;
            }
            return monitor;
        }

        /// <summary>
        /// The drives mapped in each loaded user profile.
        /// </summary>
        public List<MappedDrive> Getmappeddrives(IConfigSettings configSettings, WindowsScan computerScan)
        {
            // Only profiles loaded under HKEY_USERS are seen; a profile without a Network key adds
            // nothing.
            var result = new List<MappedDrive>();
            foreach (var sid in Registry.Users.GetSubKeyNames())
            {
                using (var network = Registry.Users.OpenSubKey(sid + @"\Network"))
                {
                    foreach (var letter in network?.GetSubKeyNames() ?? new string[0])
                    {
                        using (var drive = network.OpenSubKey(letter))
                        {
                            // "DOM\name" splits into domain and user. A value without a backslash
                            // keeps the scan's domain, and an empty or missing value takes both
                            // domain and user from the scan.
                            var user = (drive?.GetValue("UserName") as string ?? string.Empty).Split('\\');
                            // The entry is added even when the drive key fails to open, with a
                            // null RemotePath and the scan's user.
                            result.Add(new MappedDrive
                            {
                                DriveLetter = letter.ToUpperInvariant(),
                                UserDomain = user.Length > 1 ? user[0] : computerScan.Userdomain,
                                UserName = user.Length > 1 ? user[1] : string.IsNullOrEmpty(user[0]) ? computerScan.Username : user[0],
                                RemotePath = drive?.GetValue("RemotePath") as string
                            });
                        }
                    }
                }
            }
            return result;
        }

        public List<ActiveXInfo> LSIEActiveX(IConfigSettings configSettings, WindowsScan computerScan)
        {
            // The key's default value names the control, falling back to the subkey name. The
            // download fields are null when DownloadInformation is missing.
            return ReadSubKeys(@"SOFTWARE\Microsoft\Code Store Database\Distribution Units", (name, key) =>
            {
                using (var download = key.OpenSubKey("DownloadInformation"))
                {
                    return new ActiveXInfo
                    {
                        Control = key.GetValue(null) as string ?? name,
                        CodeBase = download?.GetValue("CODEBASE") as string,
                        Info = download?.GetValue("INF") as string,
                        Osd = download?.GetValue("OSD") as string
                    };
                }
            });
        }

        public List<InternetExplorerExtensionInfo> LSIEExtensions(IConfigSettings configSettings, WindowsScan computerScan)
        {
            // Values are read with "as string", so a value stored as a DWORD comes back null.
            return ReadSubKeys(@"SOFTWARE\Microsoft\Internet Explorer\Extensions", (name, key) => new InternetExplorerExtensionInfo
            {
                Control = name,
                ButtonText = key.GetValue("ButtonText") as string,
                ClsId = key.GetValue("CLSID") as string,
                DefaultVisible = key.GetValue("Default Visible") as string,
                Exec = key.GetValue("Exec") as string,
                Hoticon = key.GetValue("HotIcon") as string,
                Icon = key.GetValue("Icon") as string,
                Menutext = key.GetValue("MenuText") as string,
                Tooltip = key.GetValue("ToolTip") as string
            });
        }

        public List<InternetExplorerBarInfo> LSIEBars(IConfigSettings configSettings, WindowsScan computerScan)
        {
            using (var toolbar = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Toolbar"))
            {
                // Only value names starting with "{" are kept as CLSIDs. Name is null when HKCR
                // has no class registered under that CLSID.
                return (toolbar?.GetValueNames() ?? new string[0])
                    .Where(x => x.StartsWith("{"))
                    .Select(x => new InternetExplorerBarInfo { ClsId = x, Name = ClassName(x) })
                    .ToList();
            }
        }

        public List<InternetExplorerBrowserObjectInfo> LSIEBHO(IConfigSettings configSettings, WindowsScan computerScan)
        {
            // Each subkey name is taken as a CLSID and named through ClassName.
            return ReadSubKeys(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects",
                (name, key) => new InternetExplorerBrowserObjectInfo { ClsId = name, Name = ClassName(name) });
        }

        /// <summary>
        /// True when the machine has the Run key that autorun entries are registered under.
        /// </summary>
        public bool CheckAutorun()
        {
            using (var run = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))
            {
                // This checks only that the key exists; no Run entries are read.
                return run != null;
            }
        }

        /// <summary>
        /// Expands the %variables% of a path, such as %programfiles%, for this machine.
        /// </summary>
        public string MakePathOK(IComputerScan computerScan, string path)
        {
            // Variables are expanded from the running process's environment. A name it does not
            // know stays as written, so %nosuchvar%\x comes back unchanged.
            return Environment.ExpandEnvironmentVariables(path);
        }

        /// <summary>
        /// Opens HKLM in the running process's default view only, unlike the Views loop elsewhere.
        /// Subkeys that fail to open are skipped, and exceptions from read reach the caller.
        /// </summary>
        private static List<T> ReadSubKeys<T>(string path, Func<string, RegistryKey, T> read)
        {
            var result = new List<T>();
            using (var parent = Registry.LocalMachine.OpenSubKey(path))
            {
                foreach (var name in parent?.GetSubKeyNames() ?? new string[0])
                {
                    using (var key = parent.OpenSubKey(name))
                    {
                        if (key != null) result.Add(read(name, key));
                    }
                }
            }
            return result;
        }

        private static string ClassName(string clsId)
        {
            using (var key = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + clsId))
            {
                // The default value of HKCR\CLSID\{id}, or null when the class is not registered.
                return key?.GetValue(null) as string;
            }
        }

        private static string ReadValue(string rootKey, string keyName, string valueName)
        {
            RegistryHive hive;
            // Only these five full hive names match, and case-sensitively; an abbreviation such as
            // HKLM returns null.
            switch (rootKey)
            {
                case "HKEY_LOCAL_MACHINE": hive = RegistryHive.LocalMachine; break;
                case "HKEY_CLASSES_ROOT": hive = RegistryHive.ClassesRoot; break;
                case "HKEY_CURRENT_USER": hive = RegistryHive.CurrentUser; break;
                case "HKEY_USERS": hive = RegistryHive.Users; break;
                case "HKEY_CURRENT_CONFIG": hive = RegistryHive.CurrentConfig; break;
                default: return null;
            }

            // The first view that has the value wins, so a 64-bit value hides a 32-bit one with
            // the same path.
            foreach (var view in Views())
            {
                using (var root = RegistryKey.OpenBaseKey(hive, view))
                using (var key = root.OpenSubKey(keyName))
                {
                    var value = key?.GetValue(valueName);
                    if (value != null)
                    {
                        // A multi-string is joined with newlines, and bytes become hyphenated hex
                        // (0x0A, 0xFF gives "0A-FF"). A DWORD prints in decimal.
                        return value is string[] lines ? string.Join(Environment.NewLine, lines) : value is byte[] bytes ? BitConverter.ToString(bytes) : value.ToString();
                    }
                }
            }
            return null;
        }

        private static RegistryView[] Views()
        {
            // On a 64-bit OS both views are tried, 64-bit first; on a 32-bit OS every caller's
            // loop runs once.
            return Environment.Is64BitOperatingSystem ? new[] { RegistryView.Registry64, RegistryView.Registry32 } : new[] { RegistryView.Default };
        }
    }
}
