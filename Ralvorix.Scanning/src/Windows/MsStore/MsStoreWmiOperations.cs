/*
 * Reads Microsoft Store package data from the registry over WMI. Every read uses the scope and
 * connection options supplied at construction. Each public query method lists subkeys through
 * GetKeys, reads values through GetValue, and builds a list or dictionary keyed by package, app or
 * program id. Each of these methods runs its whole body inside SafeExecute, so any exception is
 * logged and the caller gets an empty collection, never partial results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Scanning.Windows;
using Ralvorix.Scanning.Windows.MsStore.Constants;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Wmi;
using System.Management;

namespace Ralvorix.Scanning.Windows.MsStore {
    /// <summary>
    /// Handles all WMI operations for gathering Microsoft Store app information.
    /// </summary>
    internal class MsStoreWmiOperations {
        /// <summary>
        /// The scope and options are passed unchanged to every WmiUtils call, so all reads use the
        /// same machine and connection settings.
        /// </summary>
        private readonly ManagementScope managementScope;
        private readonly ConnectionOptions connectionOptions;
        
        /// <summary>
        /// Initializes a new instance of the MsStoreWmiOperations class.
        /// </summary>
        /// <param name="managementScope">The management scope for WMI operations.</param>
        /// <param name="connectionOptions">The connection options for WMI operations.</param>
        public MsStoreWmiOperations(ManagementScope managementScope, ConnectionOptions connectionOptions) {
            // Null is rejected here, so later WmiUtils calls never receive a missing scope or
            // options.
            this.managementScope = managementScope ?? throw new ArgumentNullException(nameof(managementScope));
            this.connectionOptions = connectionOptions ?? throw new ArgumentNullException(nameof(connectionOptions));
        }

        /// <summary>
        /// Safely executes a WMI operation with comprehensive error handling.
        /// </summary>
        private static T SafeExecute<T>(Func<T> operation, T defaultValue, string context) {
            // Runs the operation once. Every catch below returns defaultValue, so a failure at any
            // point throws away everything the operation had built so far.
            try {
                return operation();
            }
            catch (AccessViolationException ex) {
                Logger.LogSection(LogSection.MSSTORE, LogLevel.Warn, 
                    $"Access violation accessing {context}: {ex.Message}", LoggingType.Audit);
                return defaultValue;
            }
            catch (System.Runtime.InteropServices.COMException ex) when (ex.HResult == unchecked((int)0x80041013) ||
                                                                        ex.HResult == unchecked((int)0x80041001) ||
                                                                        ex.HResult == unchecked((int)0x80041006)) {
                Logger.LogSection(LogSection.MSSTORE, LogLevel.Warn, 
                    $"WMI class/namespace not available for {context}: {ex.Message} (HResult: {ex.HResult})", LoggingType.Audit);
                return defaultValue;
            }
            catch (ManagementException me) {
                Logger.LogSection(LogSection.MSSTORE, LogLevel.Warn, 
                    $"WMI management error accessing {context}: {me.Message}", LoggingType.Audit);
                return defaultValue;
            }
            catch (Exception ex) {
                Logger.LogSection(LogSection.MSSTORE, LogLevel.Error, ex, 
                    $"General failure accessing {context}: {ex.Message}", LoggingType.Audit);
                return defaultValue;
            }
        }

        /// <summary>
        /// Creates method parameters for StdRegProv operations with common structure.
        /// </summary>
        /// <summary>
        /// One entry per package key under the path; the display name, install location and
        /// framework flag come from the key's values (the flag from the value's data being non-zero).
        /// </summary>
        public List<MsStoreAppPackageDetails> GetStoreAppPackageDetails(string registryPath, RegHive hive) {
            return SafeExecute(() => {
                var packages = new List<MsStoreAppPackageDetails>();
                foreach (var packageFullName in GetKeys(registryPath, hive)) {
                    var packagePath = registryPath + "\\" + packageFullName;
                    // Value names are read once per package and decide which values get fetched. A
                    // null result means the key could not be listed, and that package is skipped.
                    var valueNames = WmiUtils.GetRegistryValuesWithWmi(packagePath, managementScope, connectionOptions, hive, true);
                    if (valueNames == null) {
                        continue;
                    }
                    // DisplayName and InstallLocation are empty when their value is absent, and
                    // null when it is present but not a string. IsFramework is true only when the
                    // value exists and converts to a non-zero number, for example data 1 gives
                    // true and 0 gives false. Data that fails to convert throws, and SafeExecute
                    // then returns an empty list.
                    packages.Add(new MsStoreAppPackageDetails {
                        ProgramId = packageFullName,
                        ApplicationName = string.Empty,
                        DisplayName = valueNames.Contains(RegistryConstants.NameMsStoreAppsDisplayName) ? GetValue(packagePath, RegistryConstants.NameMsStoreAppsDisplayName, hive) as string : string.Empty,
                        InstallLocation = valueNames.Contains(RegistryConstants.NameMsStoreAppsPackageInstallLocation) ? GetValue(packagePath, RegistryConstants.NameMsStoreAppsPackageInstallLocation, hive) as string : string.Empty,
                        IsFramework = valueNames.Contains(RegistryConstants.NameMsStoreAppsPackageIsFramework) && Convert.ToInt64(GetValue(packagePath, RegistryConstants.NameMsStoreAppsPackageIsFramework, hive)) != 0
                    });
                }
                return packages;
            }, new List<MsStoreAppPackageDetails>(), registryPath);
        }

        /// <summary>
        /// Install dates (FILETIME values, cut to the local date) of each user's apps, keyed by app.
        /// </summary>
        public Dictionary<string, DateTime> GetStoreAppInstallTimesFromUsers(string registryPath, RegHive hive) {
            return SafeExecute(() => {
                var installTimes = new Dictionary<string, DateTime>();
                // Walks two levels: user keys under registryPath, then app keys under each user.
                // The install time is read from each app key.
                foreach (var user in GetKeys(registryPath, hive)) {
                    foreach (var app in GetKeys(registryPath + "\\" + user, hive)) {
                        var data = GetValue(registryPath + "\\" + user + "\\" + app, RegistryConstants.NamePackageAppDataInstallTime, hive);
                        // The first user that has an app wins. The same app under a later user is
                        // ignored, so Add never meets a duplicate key.
                        if (data != null && !installTimes.ContainsKey(app)) {
                            // The data is a FILETIME, counted in 100-nanosecond ticks since 1601
                            // UTC. FromFileTime converts it to local time and Date drops the time
                            // of day, so two installs on the same local day compare equal.
                            installTimes.Add(app, DateTime.FromFileTime(Convert.ToInt64(data)).Date);
                        }
                    }
                }
                return installTimes;
            }, new Dictionary<string, DateTime>(), registryPath);
        }

        /// <summary>
        /// Install dates of the given programs from the machine store, following the first user
        /// key and the first entry at each level, keyed by program id.
        /// </summary>
        public Dictionary<string, DateTime> GetStoreAppInstallTimesFromLocalMachine(List<string> programIds, string userSid, RegHive hive,
            string usersPath, string packageAppDataPath, string packageAppDataClassesPath, string installPath) {
            return SafeExecute(() => {
                var installTimes = new Dictionary<string, DateTime>();
                // usersPath and userSid are joined directly, so usersPath must end with its
                // separator. If nothing exists under that key, the result is empty.
                var users = GetKeys(usersPath + userSid, hive);
                if (users.Count == 0) {
                    return installTimes;
                }
                // Nulls are dropped and duplicates removed, so the Add below cannot throw on a
                // repeated program id.
                foreach (var programId in programIds.Where(id => id != null).Distinct()) {
                    var packageInstallDates = GetKeys(packageAppDataPath + programId, hive);
                    if (packageInstallDates.Count == 0) {
                        continue;
                    }
                    // Only the first user key and the first subkey of the program's entry are
                    // followed. Paths are again built by plain concatenation.
                    var installDates = GetKeys(packageAppDataClassesPath + users[0] + RegistryConstants.PathMsStoreAppsRelativeToUserHive + packageInstallDates[0], hive);
                    // A missing install-date key gives null, and the program is left out of the
                    // result.
                    var data = installDates.Count > 0 ? GetValue(installPath + installDates[0], RegistryConstants.NamePackageAppDataInstallTime, hive) : null;
                    if (data != null) {
                        installTimes.Add(programId, DateTime.FromFileTime(Convert.ToInt64(data)).Date);
                    }
                }
                return installTimes;
            }, new Dictionary<string, DateTime>(), usersPath + userSid);
        }

        /// <summary>
        /// Publisher of each package family, keyed by the family name's text before its first
        /// underscore (after a leading "CN="); the first publisher read for a key is kept.
        /// </summary>
        public Dictionary<string, string> GetStoreAppPublishers(string registryPath, RegHive hive) {
            return SafeExecute(() => {
                var publishers = new Dictionary<string, string>();
                // Only subkeys whose names start with a digit are examined. The Length test keeps
                // key[0] from throwing on an empty name.
                foreach (var app in GetKeys(registryPath, hive).Where(key => key.Length > 0 && char.IsDigit(key[0]))) {
                    var familyName = GetValue(registryPath + "\\" + app + "\\", RegistryConstants.NameMsStoreAppsPackagePackageFamilyName, hive) as string;
                    // Family names without the "CN=" prefix or without an underscore are skipped,
                    // which guarantees that IndexOf below finds an underscore.
                    if (familyName == null || !familyName.StartsWith("CN=") || !familyName.Contains("_")) {
                        continue;
                    }
                    familyName = familyName.TrimStart("CN=".ToCharArray());
                    familyName = familyName.Substring(0, familyName.IndexOf("_", StringComparison.InvariantCultureIgnoreCase));
                    // A missing or non-string publisher leaves the key out. A key that is already
                    // present keeps its first publisher.
                    if (GetValue(registryPath + "\\" + app + "\\", RegistryConstants.NameMsStoreAppsPackagePublisher, hive) is string publisher && !publishers.ContainsKey(familyName)) {
                        publishers.Add(familyName, publisher);
                    }
                }
                return publishers;
            }, new Dictionary<string, string>(), registryPath);
        }

        /// <summary>
        /// A null from WmiUtils becomes an empty list, so callers can count, index and loop without
        /// null checks.
        /// </summary>
        private List<string> GetKeys(string registryPath, RegHive hive) {
            return WmiUtils.GetRegistryKeysWithWmi(registryPath, managementScope, connectionOptions, hive, true) ?? new List<string>();
        }

        /// <summary>
        /// Returns the raw value object. Callers treat null as absent and do their own type
        /// conversion.
        /// </summary>
        private object GetValue(string registryPath, string valueName, RegHive hive) {
            return WmiUtils.GetRegistryValueWithWmi(registryPath, valueName, managementScope, connectionOptions, hive, true);
        }

        private ManagementBaseObject CreateMethodParameters(ManagementClass registryClass, RegHive hive) {
            var inParams = registryClass.GetMethodParameters(WmiConstants.STDREG_PROV_GET_STRING);
            inParams[WmiConstants.PARAM_HIVE] = hive;
            return inParams;
        }
        
        /// <summary>
        /// Sets the key name parameter for WMI method calls.
        /// </summary>
        private void SetKeyName(ManagementBaseObject inParams, string keyName) {
            inParams[WmiConstants.PARAM_KEY_NAME] = keyName;
        }
    }
}
