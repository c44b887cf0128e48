/*
 * Inventories Microsoft Store apps on a Windows machine through WMI, and separately reports
 * whether given packages are still installed. ScanMsStoreApps lists Win32_Product entries, matches
 * each entry's install location to package details read from the logged-on user's HKEY_USERS hive,
 * then resolves a name, publisher and install date and returns the results sorted. Package,
 * install-time and publisher data come from one of two paths, picked by MsStorePerformanceEnabled:
 * batch calls on MsStoreWmiOperations, or per-key WMI registry reads. A per-scan ScanContext
 * carries the scope, connection options, SID path prefix and a cache of subkey lists shared by the
 * name and publisher lookups. GetPackageStates falls back to reporting every package as Installed
 * when the check is disabled, lacks a scope or fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using Ralvorix.IScanning.MsStore;
using Ralvorix.Service.Domain.MsStore;
using Ralvorix.Service.Utilities;
using Ralvorix.Scanning.Windows.MsStore.Constants;
using Ralvorix.Service.Utilities.Strings;
using Ralvorix.Service.Utilities.Unopinionated;
using Ralvorix.Service.Utilities.Wmi;
using Ralvorix.Service.Logging;

namespace Ralvorix.Scanning.Windows.MsStore
{
    /// <summary>
    /// Both public entry points catch exceptions themselves. Callers get a Failed outcome or an
    /// all-Installed map rather than an exception, except where a progressCallback call throws
    /// outside a try block.
    /// </summary>
    public class MsStoreScanningManager : IMsStoreScanningManager
    {
        private bool msStorePerformanceEnabled;
        private bool removeUninstalledAppsEnabled;

        public MsStoreScanningManager()
        {
            // A setting counts as enabled only when it equals 1, with 1 as the default, so a
            // missing setting enables both features and any other number, such as 0 or 2, disables
            // them.
            MsStorePerformanceEnabled = ConfigurationReader.GetIntSetting(nameof(MsStorePerformanceEnabled), 1) == 1;
            RemoveUninstalledAppsEnabled = ConfigurationReader.GetIntSetting(nameof(RemoveUninstalledAppsEnabled), 1) == 1;
        }

        public bool MsStorePerformanceEnabled
        {
            get { return msStorePerformanceEnabled; }
            set { msStorePerformanceEnabled = value; }
        }

        public bool RemoveUninstalledAppsEnabled
        {
            get { return removeUninstalledAppsEnabled; }
            set { removeUninstalledAppsEnabled = value; }
        }

        /// <summary>
        /// Returns NotAvailable when there is no logged-on user SID, no Win32_Product entries, no
        /// packages or no matched results. It returns Failed on any exception and Succeeded
        /// otherwise. progressCallback must be non-null because it is called unconditionally.
        /// </summary>
        public MsStoreScanOutcome ScanMsStoreApps(
            ManagementScope managementScope,
            ConnectionOptions connectionOptions,
            string loggedOnUserSid,
            Action<string> progressCallback)
        {
            var results = new List<MsStoreScanResult>();
            try
            {
                var wmiOperations = new MsStoreWmiOperations(managementScope, connectionOptions);
                // A fresh context per call means the subkey cache never carries registry listings
                // from one scan into the next.
                var context = new ScanContext
                {
                    WmiOperations = wmiOperations,
                    ManagementScope = managementScope,
                    ConnectionOptions = connectionOptions,
                    RegistryPathToKeysCache = new Dictionary<string, List<string>>()
                };

                if (!string.IsNullOrEmpty(loggedOnUserSid))
                {
                    progressCallback("Found a logged on user SID: " + loggedOnUserSid);
                    // The trailing backslash lets every relative registry path constant be
                    // appended directly to the SID, giving paths rooted at that user's hive under
                    // RegHive.Users.
                    context.CurrentUserSid = loggedOnUserSid + "\\";
                }
                else
                {
                    progressCallback("Found no logged on user, so the amount of MS Store app results will be limited.");
                    // Without a SID none of the per-user registry paths can be built, so the scan
                    // stops here before any WMI query.
                    return MsStoreScanOutcome.NotAvailable();
                }

                // Connect is only attempted when the scope reports it is not connected. A
                // connection failure lands in the catch below and yields Failed.
                if (!managementScope.IsConnected)
                {
                    progressCallback("The provided Management Scope was not connected, connecting now...");
                    managementScope.Connect();
                }

                progressCallback("Retrieving WMI object collection...");
                // Each Win32_Product entry becomes one candidate. Entries that do not match a
                // Store package are later dropped in GetMsStoreApp.
                var products = WmiUtils.GetForwardOnlyObjectCollection("Win32_Product", managementScope);
                progressCallback(string.Format("{0} applications found.", products.Count));

                if (!products.Any())
                    return MsStoreScanOutcome.NotAvailable();

                List<MsStoreAppPackageDetails> packages;
                Dictionary<string, DateTime> installTimes;
                Dictionary<string, string> appPublishers;
                // Both branches produce the same three structures: package details keyed by
                // ProgramId, install dates keyed by package name, and publishers keyed by an
                // identifier. Everything after this point is the same whichever path ran.
                if (MsStorePerformanceEnabled)
                {
                    progressCallback("MS Store Performance enabled, using performance-oriented methods...");

                    packages = GetMsStorePackagesPerformance(context, progressCallback);
                    installTimes = GetAppInstallTimesPerformance(context, packages, progressCallback);
                    appPublishers = GetAppPublishersPerformance(context, progressCallback);
                }
                else
                {
                    packages = GetMsStorePackagesLegacy(context, progressCallback);
                    installTimes = GetAppInstallTimesLegacy(context, packages, progressCallback);
                    appPublishers = GetAppPublishersLegacy(context, progressCallback);
                }

                // Packages are the only link between a product and its Store data, so with none
                // every product would fail to match. The loop is skipped entirely.
                if (!packages.Any())
                    return MsStoreScanOutcome.NotAvailable();

                // Products are processed one at a time. Per-product registry lookups share the
                // context's subkey cache, so repeated paths are listed over WMI only once per
                // scan.
                foreach (var product in products)
                {
                    var result = GetMsStoreApp(product, packages, appPublishers, installTimes, context, progressCallback);
                    if (result != null)
                    {
                        results.Add(result);
                    }
                }

                if (!results.Any())
                {
                    progressCallback("No results found.");
                    return MsStoreScanOutcome.NotAvailable();
                }
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.WindowsScanning, LogLevel.ERROR, exception);
                return MsStoreScanOutcome.Failed();
            }

            // Apps with no known install time carry default(DateTime) as InstallDate, so they sort
            // ahead of dated apps. Ties are broken by the space-stripped software name.
            return MsStoreScanOutcome.Succeeded(results.OrderBy(msApp => msApp.InstallDate).ThenBy(msApp => msApp.SoftwareName).ToList());
        }

        /// <summary>
        /// Produces a case-insensitive map from each requested package full name to its state.
        /// Every fallback path reports Installed, so nothing is ever treated as removed unless the
        /// registry check actually ran.
        /// </summary>
        public Dictionary<string, MsStorePackageState> GetPackageStates(ManagementScope managementScope, ConnectionOptions connectionOptions, IReadOnlyCollection<string> packageFullNames, Action<string> progressCallback)
        {
            // With the check disabled, no WMI connection is made at all.
            if (!RemoveUninstalledAppsEnabled)
            {
                progressCallback("MS Store installation check disabled. Assuming all apps are 'Installed'.");
                return GetPackageStatesAssumeInstalled(packageFullNames);
            }

            if (managementScope == null || connectionOptions == null)
            {
                progressCallback("ManagementScope or ConnectionOptions were NULL. Assuming all apps are 'Installed'.");
                return GetPackageStatesAssumeInstalled(packageFullNames);
            }

            try
            {
                progressCallback(string.Format("Starting MS Store installation check ({0} apps, checking for removed apps)...", packageFullNames.Count));

                // The disposer's Scope is the one passed to the registry reader. Its Error flag
                // must be checked first because a failed connection leaves nothing usable to read
                // from.
                using (var scopeDisposer = new ManagementScopeDisposer("MsStoreAppsCheck", managementScope, connectionOptions, false))
                {
                    if (scopeDisposer.Error)
                    {
                        progressCallback("Unable to connect to management scope. Assuming all apps are installed (No apps will be detected as removed).");
                        return GetPackageStatesAssumeInstalled(packageFullNames);
                    }

                    using (var registryReader = new StdRegProvMsStoreRegistryReader(scopeDisposer.Scope))
                    {
                        // The returned dictionary is handed back as is, after each entry is
                        // logged. Its key comparer and contents come from
                        // MsStorePackageInstallationChecker.
                        var states = new MsStorePackageInstallationChecker(registryReader).GetPackageStates(packageFullNames);
                        foreach (var packageState in states)
                        {
                            progressCallback(string.Format("App Package {0} is {1}.", packageState.Key, packageState.Value));
                        }
                        return states;
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.WindowsScanning, LogLevel.ERROR, exception, "Failed to get package states for MS Store Apps, assuming all are installed.");
                return GetPackageStatesAssumeInstalled(packageFullNames);
            }
        }

        /// <summary>
        /// The indexer assignment, rather than Add, lets duplicate names, including ones differing
        /// only in case, collapse into a single entry instead of throwing.
        /// </summary>
        private static Dictionary<string, MsStorePackageState> GetPackageStatesAssumeInstalled(IEnumerable<string> packageFullNames)
        {
            var states = new Dictionary<string, MsStorePackageState>(StringComparer.OrdinalIgnoreCase);
            foreach (var packageFullName in packageFullNames)
            {
                states[packageFullName] = MsStorePackageState.Installed;
            }
            return states;
        }

        /// <summary>
        /// Returns null when the product has no matching package, when the package's install
        /// location does not contain "mswindowsapps" (case-insensitive), or when the package is a
        /// framework. Each of these rejections is only reported through progressCallback.
        /// </summary>
        private MsStoreScanResult GetMsStoreApp(WmiResultDictionary product, List<MsStoreAppPackageDetails> packages, Dictionary<string, string> appPublishers, Dictionary<string, DateTime> installTimes, ScanContext script, Action<string> progressCallback)
        {
            MsStoreScanResult msStoreResult = null;

            object packageObject;
            product.TryGetValue("IdentifyingNumber", out packageObject);
            object keyPathObject;
            product.TryGetValue("InstallLocation", out keyPathObject);
            object productPublisherObject;
            product.TryGetValue("Vendor", out productPublisherObject);
            object productVersionObject;
            product.TryGetValue("Version", out productVersionObject);

            // The "as string" casts turn missing or non-string WMI properties into null rather
            // than throwing.
            var keyPath = keyPathObject as string;
            var version = productVersionObject as string;
            var productPublisher = productPublisherObject as string;
            var packageId = packageObject as string;

            // The product's InstallLocation property is compared with each package's ProgramId,
            // the registry subkey name of the package. The first case-insensitive match wins.
            var packageDetails = packages.FirstOrDefault(package => package.ProgramId.CaseInsensitiveEquals(keyPath));
            
            if (packageDetails == null)
            {
                progressCallback("WARNING: Could not find package match for WMI install location: " + keyPath + ".");
            }
            else if (!packageDetails.InstallLocation.CaseInsensitiveContains("mswindowsapps"))
            {
                progressCallback("Install location '" + packageDetails.InstallLocation + "' for " + keyPath + " is not a 'mswindowsapps' install path.");
            }
            else if (packageDetails.IsFramework)
            {
                progressCallback("Package match for WMI install location " + keyPath + " is a framework, this program will not appear in the software inventory.");
            }
            else
            {
                //Software NAME
                var softwareName = GetMsStoreAppName(script, packageId, packageDetails, keyPath, progressCallback);
                // The publisher is resolved from the registry first, then from the appPublishers
                // map, and is null when both yield nothing. The null case is handled by the empty
                // check below.
                var softwarePublisher = GetMsStoreAppPublisher(script, appPublishers, productPublisher, packageId, progressCallback);
                // This is a linear, case-insensitive scan over the install-time keys. A product
                // with no entry gets default(DateTime), which is why undated apps sort first in
                // the final result.
                var installDate = installTimes.Where(kvp => kvp.Key.CaseInsensitiveEquals(keyPath)).Select(kvp => kvp.Value).FirstOrDefault();

                msStoreResult = new MsStoreScanResult();
                // Every space is removed, not just the outer ones. For example "My Photo App"
                // becomes "MyPhotoApp", and Trim then removes only other leading or trailing
                // whitespace such as tabs.
                msStoreResult.SoftwareName = string.IsNullOrEmpty(softwareName) ? string.Empty : softwareName.Replace(" ", "").Trim().RemoveInvisibleChars();
                // The publisher gets the same space removal and is then passed through
                // MyStrings.Left with 256 before invisible characters are stripped.
                msStoreResult.SoftwarePublisher = string.IsNullOrEmpty(softwarePublisher) ? string.Empty : MyStrings.Left(softwarePublisher.Replace(" ", "").Trim(), 256).RemoveInvisibleChars();
                msStoreResult.SoftwareVersion = version ?? string.Empty;
                msStoreResult.InstallDate = installDate;
                // Null values from the registry become empty strings, so the result never carries
                // a null name, publisher, version or location.
                msStoreResult.InstallLocation = packageDetails.InstallLocation ?? string.Empty;

                LogMsStoreAppResult(packageId, msStoreResult, progressCallback);
            }

            return msStoreResult;
        }

        /// <summary>
        /// Name, date and location are always logged. Publisher and version are logged only when
        /// non-empty.
        /// </summary>
        private void LogMsStoreAppResult(string packageId, MsStoreScanResult msStoreResult, Action<string> progressCallback)
        {
            progressCallback("--- Logging " + packageId + " results. ---");
            progressCallback("Software Name: " + (msStoreResult.SoftwareName ?? string.Empty));
            if (!string.IsNullOrEmpty(msStoreResult.SoftwarePublisher))
                progressCallback("Software Publisher: " + msStoreResult.SoftwarePublisher);
            if (!string.IsNullOrEmpty(msStoreResult.SoftwareVersion))
                progressCallback("Software Version: " + msStoreResult.SoftwareVersion);
            progressCallback(string.Format("Install Date: {0}", msStoreResult.InstallDate));
            progressCallback("Install Location: " + msStoreResult.InstallLocation);
        }

        /// <summary>
        /// Tries sources in a fixed order and stops at the first non-blank name. First comes
        /// ApplicationName, then DisplayName if it differs. Next is the DisplayName value under the
        /// packages path, then a search keyed by the install-path prefix. The last fallback is
        /// fallbackName, the product's install-location string.
        /// </summary>
        private string GetMsStoreAppName(ScanContext script, string productId, MsStoreAppPackageDetails packageDetails, string fallbackName, Action<string> progressCallback)
        {
            var localMachineRegistryPath = script.CurrentUserSid + RegistryConstants.PathMsStoreApps;
            progressCallback("Retrieving MS Store Name for " + productId + " @ " + localMachineRegistryPath);
            // A plain ApplicationName comes back unchanged. One containing "ms-resource" is used
            // as a value name to look up under the user's app registry path.
            var storeExtensionName = GetMsStoreExtensionApplicationNameWmi(script, productId, localMachineRegistryPath, packageDetails.ApplicationName);

            // The second lookup is skipped when DisplayName equals ApplicationName (ordinal
            // comparison), since it would repeat the same query.
            if (string.IsNullOrWhiteSpace(storeExtensionName) && packageDetails.DisplayName != packageDetails.ApplicationName)
            {
                storeExtensionName = GetMsStoreExtensionApplicationNameWmi(script, productId, localMachineRegistryPath, packageDetails.DisplayName);
            }
            // A result that still begins with "ms-resource" is an unresolved resource reference
            // rather than a readable name, so it is cleared to let the later sources try.
            if (storeExtensionName != null && storeExtensionName.IndexOf("ms-resource") == 0)
                storeExtensionName = string.Empty;

            if (string.IsNullOrWhiteSpace(storeExtensionName))
                storeExtensionName = GetMsStoreAppNameLastResort(script, productId, progressCallback);

            // Despite the path variable's name, this search also reads from RegHive.Users under
            // the user's app path.
            if (string.IsNullOrWhiteSpace(storeExtensionName))
            {
                progressCallback("HKCU value not found, attempting last-chance override by querying LocalMachine for " + productId + " @ " + localMachineRegistryPath);
                storeExtensionName = GetMsStoreAppNameForLocalMachine(script, localMachineRegistryPath, packageDetails);
            }

            // With every lookup empty, the product's install-location string becomes the name.
            if (string.IsNullOrWhiteSpace(storeExtensionName))
                storeExtensionName = fallbackName;

            return storeExtensionName;
        }

        /// <summary>
        /// Returns registryValue itself when it has no "ms-resource" text. Otherwise it returns the
        /// first non-blank value found under that name, or an empty string when none is found.
        /// </summary>
        private string GetMsStoreExtensionApplicationNameWmi(ScanContext script, string productId, string localMachineRegistryPath, string registryValue)
        {
            if (registryValue.CaseInsensitiveContains("ms-resource"))
            {
                var appNameResultWmi = GetStringValueWithWmi(script, productId, localMachineRegistryPath, registryValue);
                if (!string.IsNullOrWhiteSpace(appNameResultWmi))
                {
                    return appNameResultWmi;
                }
            }
            else
            {
                return registryValue;
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the DisplayName value from the packages path. When that value is itself a resource
        /// reference, it is resolved once more under the app path.
        /// </summary>
        private string GetMsStoreAppNameLastResort(ScanContext script, string productId, Action<string> progressCallback)
        {
            var localMachineRegistryPath = script.CurrentUserSid + RegistryConstants.PathMsStoreAppsPackages;
            progressCallback("Last-chance attempt to retrieve name for " + productId + " @ " + localMachineRegistryPath);
            var productIdResult = GetStringValueWithWmi(script, productId, localMachineRegistryPath, RegistryConstants.NameMsStoreAppsDisplayName);

            // GetStringValueWithWmi never returns null, so this case-insensitive check is safe to
            // call without a null test.
            if (productIdResult.CaseInsensitiveContains("ms-resource"))
            {
                localMachineRegistryPath = script.CurrentUserSid + RegistryConstants.PathMsStoreApps;
                progressCallback("Last-chance attempt to retrieve name for " + productId + " @ " + localMachineRegistryPath);
                return GetMsStoreExtensionApplicationNameWmi(script, productId, localMachineRegistryPath, productIdResult);
            }

            return productIdResult;
        }

        /// <summary>
        /// Searches the user's app path for the first readable value whose name contains the
        /// "ms-resource" part of ApplicationName or DisplayName. Candidate keys are narrowed to
        /// those whose names contain the encoded install-path prefix.
        /// </summary>
        private string GetMsStoreAppNameForLocalMachine(ScanContext script, string localMachineRegistryPath, MsStoreAppPackageDetails packageDetails)
        {
            // Duplicate and blank names are removed so each distinct name is searched once.
            var names = new List<string> { packageDetails.ApplicationName, packageDetails.DisplayName }.Distinct().ToList();
            names.RemoveAll(string.IsNullOrWhiteSpace);

            // Fewer than two underscore-separated parts means the location gives no usable prefix,
            // so the method returns empty without any WMI call.
            var installLocationParts = packageDetails.InstallLocation.Split('_');
            if (!names.Any() || installLocationParts.Length < 2)
                return string.Empty;

            // Only the text before the first underscore is used, with slashes unified and
            // backslashes written as "%5C". For example "C:\Apps\My.App_1.0_x64" gives
            // "C:%5CApps%5CMy.App".
            var installPathKey = installLocationParts.First().Replace("/", "\\").Replace("\\", "%5C");

            foreach (var name in names)
            {
                // Everything from "ms-resource" onward is kept, so value names are matched on the
                // resource reference itself and not on any leading text.
                var resourceName = name.Substring(name.IndexOf("ms-resource", StringComparison.InvariantCultureIgnoreCase));

                // Matching first-level keys are visited in reverse of their listed order, so the
                // last-listed match is searched first.
                foreach (var publisherGuid in GetWmiKeyStructureCached(script, localMachineRegistryPath, RegHive.Users, true).
                    Where(key => key.CaseInsensitiveContains(installPathKey)).Reverse())
                {
                    foreach (var productGuid in GetWmiKeyStructureCached(script, localMachineRegistryPath + "\\" + publisherGuid, RegHive.Users, true))
                    {
                        foreach (var productName in GetWmiKeyStructureCached(script, localMachineRegistryPath + "\\" + publisherGuid + "\\" + productGuid, RegHive.Users, true))
                        {
                            var productPath = localMachineRegistryPath + "\\" + publisherGuid + "\\" + productGuid + "\\" + productName;
                            // Value names are read fresh for each product key and are not cached.
                            // A null list is treated as empty.
                            var valueNames = WmiUtils.GetRegistryValuesWithWmi(productPath, script.ManagementScope, script.ConnectionOptions, RegHive.Users, true) ?? new List<string>();

                            foreach (var valueName in valueNames.Where(value => value.CaseInsensitiveContains(resourceName)))
                            {
                                var result = WmiUtils.GetRegistryValueWithWmi(productPath, valueName, script.ManagementScope, script.ConnectionOptions, RegHive.Users, true) as string;

                                if (!string.IsNullOrWhiteSpace(result))
                                {
                                    return result;
                                }
                            }
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the registry Publisher value first, then the case-insensitive appPublishers
        /// entry for packageId. When both are blank and the product's Vendor contains "CN=", it
        /// returns the literal "CN=". It may return null.
        /// </summary>
        private string GetMsStoreAppPublisher(ScanContext script, Dictionary<string, string> appPublishers, string productRegistryPublisher, string packageId, Action<string> progressCallback)
        {
            var localMachineRegistryPath = script.CurrentUserSid + RegistryConstants.PathMsStoreAppsPackages;
            progressCallback("Retrieving MS Store Publisher for " + packageId + " @ " + localMachineRegistryPath);
            // This walks the same cached key structure as the name lookup, so these subkey
            // listings cost no extra WMI calls when already read for the name.
            var name = GetStringValueWithWmi(script, packageId, localMachineRegistryPath, RegistryConstants.NameMsStoreAppsPublisher);

            if (string.IsNullOrWhiteSpace(name))
                name = appPublishers.Where(kvp => kvp.Key.CaseInsensitiveEquals(packageId)).Select(kvp => kvp.Value).FirstOrDefault();

            if (string.IsNullOrWhiteSpace(name) && productRegistryPublisher != null && productRegistryPublisher.Contains("CN="))
                name = "CN=";

            return name;
        }

        /// <summary>
        /// Walks three levels of subkeys below localMachineRegistryPath. Only first-level keys
        /// whose names contain productId (case-insensitive) are entered. It returns the first
        /// non-blank string value named registryValue, or an empty string when none is found.
        /// </summary>
        private string GetStringValueWithWmi(ScanContext script, string productId, string localMachineRegistryPath, string registryValue)
        {
            foreach (var publisherGuid in GetWmiKeyStructureCached(script, localMachineRegistryPath, RegHive.Users, true).
                Where(key => key.CaseInsensitiveContains(productId)))
            {
                foreach (var productGuid in GetWmiKeyStructureCached(script, localMachineRegistryPath + "\\" + publisherGuid, RegHive.Users, true))
                {
                    foreach (var productName in GetWmiKeyStructureCached(script, localMachineRegistryPath + "\\" + publisherGuid + "\\" + productGuid, RegHive.Users, true))
                    {
                        // Non-string data turns into null through the "as string" cast and is
                        // skipped like a blank value.
                        var result = WmiUtils.GetRegistryValueWithWmi(localMachineRegistryPath + "\\" + publisherGuid + "\\" + productGuid + "\\" + productName,
                            registryValue, script.ManagementScope, script.ConnectionOptions, RegHive.Users, true) as string;

                        if (!string.IsNullOrWhiteSpace(result))
                        {
                            return result;
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Caches subkey lists per exact path string for the life of one scan. Path strings
        /// differing only in case are cached as separate entries.
        /// </summary>
        private List<string> GetWmiKeyStructureCached(ScanContext script, string localMachineRegistryPath, RegHive regHive, bool isDefaultView)
        {
            if (script.RegistryPathToKeysCache.ContainsKey(localMachineRegistryPath) == false)
            {
                var keys = WmiUtils.GetRegistryKeysWithWmi(localMachineRegistryPath, script.ManagementScope, script.ConnectionOptions, regHive, isDefaultView);
                // A null listing is stored as an empty list, so a missing or unreadable key is
                // queried only once and callers never see null.
                script.RegistryPathToKeysCache.Add(localMachineRegistryPath, keys == null ? new List<string>() : keys);
            }

            return script.RegistryPathToKeysCache[localMachineRegistryPath];
        }

        /// <summary>
        /// Treats each subkey of the user's package classes path as a package full name. It reads
        /// only the DisplayName, install location and IsFramework values, and issues one WMI call
        /// per value plus the GetApplicationName calls.
        /// </summary>
        private List<MsStoreAppPackageDetails> GetMsStorePackagesLegacy(ScanContext script, Action<string> progressCallback)
        {
            var packages = new List<MsStoreAppPackageDetails>();
            var localMachineRegistryPath = script.CurrentUserSid + RegistryConstants.PathMsStoreAppsClasses;
            progressCallback("Retrieving MS Store package details for " + localMachineRegistryPath);

            // A null key listing becomes an empty list, which yields zero packages and later makes
            // the scan return NotAvailable.
            foreach (var packageFullName in WmiUtils.GetRegistryKeysWithWmi(localMachineRegistryPath, script.ManagementScope, script.ConnectionOptions, RegHive.Users, true) ??
                                            new List<string>())
            {
                var displayName = string.Empty;
                var installLocation = string.Empty;
                var isFramework = false;

                var programIdValues = WmiUtils.GetRegistryValuesWithWmi(localMachineRegistryPath + "\\" + packageFullName, script.ManagementScope,
                    script.ConnectionOptions, RegHive.Users, true);
                // A package whose value list cannot be read is skipped entirely rather than added
                // with empty fields.
                if (programIdValues != null)
                {
                    foreach (var value in programIdValues)
                    {
                        // Value names are compared ordinally, so a value whose name differs only
                        // in case is not read.
                        if (value == RegistryConstants.NameMsStoreAppsDisplayName ||
                            value == RegistryConstants.NameMsStoreAppsPackageInstallLocation ||
                            value == RegistryConstants.NameMsStoreAppsPackageIsFramework)
                        {
                            var store = WmiUtils.GetRegistryValueWithWmi(localMachineRegistryPath + "\\" + packageFullName, value, script.ManagementScope,
                                script.ConnectionOptions, RegHive.Users, true);

                            if (value == RegistryConstants.NameMsStoreAppsDisplayName)
                            {
                                displayName = (string)store;
                                continue;
                            }

                            if (value == RegistryConstants.NameMsStoreAppsPackageInstallLocation)
                            {
                                installLocation = (string)store;
                                continue;
                            }

                            if (value == RegistryConstants.NameMsStoreAppsPackageIsFramework)
                            {
                                // Framework status comes from the value's data, so a value
                                // present with 0 does not mark the package as a framework.
                                isFramework = store != null && Convert.ToInt64(store) != 0;
                            }
                        }
                    }

                    // The application name comes from a nested subkey rather than from a value on
                    // the package key. It is empty when that structure is not found.
                    var applicationName = GetApplicationName(script, localMachineRegistryPath + "\\" + packageFullName);

                    packages.Add(
                        new MsStoreAppPackageDetails
                        {
                            ProgramId = packageFullName,
                            ApplicationName = applicationName,
                            DisplayName = displayName,
                            InstallLocation = installLocation,
                            IsFramework = isFramework
                        });
                }
            }

            progressCallback(string.Format("{0} packages found.", packages.Count));

            return packages;
        }

        /// <summary>
        /// Delegates the whole package listing to the context's MsStoreWmiOperations instance,
        /// using the same registry path as the legacy reader.
        /// </summary>
        private List<MsStoreAppPackageDetails> GetMsStorePackagesPerformance(ScanContext script, Action<string> progressCallback)
        {
            var localMachineRegistryPath = script.CurrentUserSid + RegistryConstants.PathMsStoreAppsClasses;
            progressCallback("Retrieving MS Store package details for " + localMachineRegistryPath);

            var packages = script.WmiOperations.GetStoreAppPackageDetails(localMachineRegistryPath, RegHive.Users);

            progressCallback(string.Format("{0} packages found.", packages.Count));

            return packages;
        }

        /// <summary>
        /// Expects exactly one subkey under the package key. With none or several, or when no type
        /// subkey starts with the fixed prefix, it returns an empty string.
        /// </summary>
        private string GetApplicationName(ScanContext script, string packageFullName)
        {
            var applicationGuids = WmiUtils.GetRegistryKeysWithWmi(packageFullName, script.ManagementScope, script.ConnectionOptions, RegHive.Users, true);

            if (applicationGuids?.Count == 1)
            {
                var applicationGuid = applicationGuids.Single();

                var types = WmiUtils.GetRegistryKeysWithWmi(packageFullName + "\\" + applicationGuid, script.ManagementScope, script.ConnectionOptions, RegHive.Users, true);
                // StartsWith here uses the current culture and is case-sensitive. Only the first
                // matching type subkey is read.
                var typeGuid = types?.FirstOrDefault(type => type.StartsWith("{github.com/example-app"));

                if (typeGuid != null)
                {
                    // A non-string value comes back as null through the "as string" cast, and
                    // callers treat it as blank.
                    return
                        WmiUtils.GetRegistryValueWithWmi(packageFullName + "\\" + applicationGuid + "\\" + typeGuid, RegistryConstants.NameMsTools_MsStore_InstallerName,
                            script.ManagementScope, script.ConnectionOptions, RegHive.Users, true) as string;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The machine-wide source is only consulted when the per-user source yields no entries at
        /// all. A partial per-user result is returned as is, even if some packages lack dates.
        /// </summary>
        private Dictionary<string, DateTime> GetAppInstallTimesLegacy(ScanContext script, List<MsStoreAppPackageDetails> packages, Action<string> progressCallback)
        {
            var installTimes = GetAppInstallTimesLegacyFromUsers(script, progressCallback);

            if (installTimes.Count == 0)
            {
                installTimes = GetAppInstallTimesLegacyFromMachine(script, packages, progressCallback);
            }

            progressCallback(string.Format("{0} install times found.", installTimes.Count));
            
            return installTimes;
        }

        /// <summary>
        /// Same fallback rule as the legacy variant: per-user data first, machine data only when
        /// the per-user result is empty.
        /// </summary>
        private Dictionary<string, DateTime> GetAppInstallTimesPerformance(ScanContext script, List<MsStoreAppPackageDetails> packages, Action<string> progressCallback)
        {
            var installTimes = GetAppInstallTimesPerformanceFromUsers(script, progressCallback);

            if (installTimes.Count == 0)
            {
                installTimes = GetAppInstallTimesPerformanceFromMachine(script, packages, progressCallback);
            }

            progressCallback(string.Format("{0} install times found.", installTimes.Count));

            return installTimes;
        }

        /// <summary>
        /// Delegates to MsStoreWmiOperations with the user's system app data path.
        /// </summary>
        private Dictionary<string, DateTime> GetAppInstallTimesPerformanceFromUsers(ScanContext script, Action<string> progressCallback)
        {
            var installTimeRegistryPath = script.CurrentUserSid + RegistryConstants.PathMsStoreAppsSystemAppData;
            progressCallback("Getting app install times from users: " + installTimeRegistryPath);

            var installTimes = script.WmiOperations.GetStoreAppInstallTimesFromUsers(installTimeRegistryPath, RegHive.Users);

            progressCallback(string.Format("{0} app install times found via users.", installTimes.Count));

            return installTimes;
        }

        /// <summary>
        /// Walks two levels of subkeys under the user's system app data path and reads the
        /// install-time value from each app key. Keys are the app subkey names.
        /// </summary>
        private Dictionary<string, DateTime> GetAppInstallTimesLegacyFromUsers(ScanContext script, Action<string> progressCallback)
        {
            var installTimes = new Dictionary<string, DateTime>();

            var installTimeRegistryPath = script.CurrentUserSid + RegistryConstants.PathMsStoreAppsSystemAppData;
            progressCallback("Getting app install times from users: " + installTimeRegistryPath);

            var usersResults = WmiUtils.GetRegistryKeysWithWmi(installTimeRegistryPath, script.ManagementScope, script.ConnectionOptions, RegHive.Users, true);
            // A missing or unreadable root key yields an empty map, which triggers the machine
            // fallback in the caller.
            if (usersResults == null) { return installTimes;  }

            foreach (var userResult in usersResults)
            {
                var userAppResults = WmiUtils.GetRegistryKeysWithWmi(installTimeRegistryPath + "\\" + userResult, script.ManagementScope,
                    script.ConnectionOptions, RegHive.Users, true);
                if (userAppResults != null)
                {
                    foreach (var userAppResult in userAppResults)
                    {
                        var data = WmiUtils.GetRegistryValueWithWmi(installTimeRegistryPath + "\\" + userResult + "\\" + userAppResult,
                            RegistryConstants.NamePackageAppDataInstallTime, script.ManagementScope, script.ConnectionOptions, RegHive.Users, true);
                        if (data != null)
                        {
                            // The stored value is read as a Windows FILETIME, converted to local
                            // time, and reduced to its date, so the time of day is dropped.
                            var installedDate = DateTime.FromFileTime(Convert.ToInt64(data)).Date;
                            // When several user keys hold the same app, the first one enumerated
                            // wins.
                            if (!installTimes.ContainsKey(userAppResult))
                                installTimes.Add(userAppResult, installedDate);
                        }
                    }
                }
            }

            return installTimes;
        }

        /// <summary>
        /// Delegates to MsStoreWmiOperations with the package ProgramIds and the four machine path
        /// constants used by the legacy variant.
        /// </summary>
        private Dictionary<string, DateTime> GetAppInstallTimesPerformanceFromMachine(ScanContext script, List<MsStoreAppPackageDetails> packages, Action<string> progressCallback)
        {
            progressCallback("Getting app install times from machine: " + script.CurrentUserSid);
            var programIds = packages.Select(package => package.ProgramId).ToList();

            var installTimes = script.WmiOperations.GetStoreAppInstallTimesFromLocalMachine(
                programIds, script.CurrentUserSid, RegHive.LocalMachine,
                RegistryConstants.PathMsStoreUsers,
                RegistryConstants.PathMsStoreAppsPackageAppData,
                RegistryConstants.PathMsStoreAppsPackageAppDataClasses,
                RegistryConstants.PathMsStoreAppsInstall);

            progressCallback(string.Format("{0} app install times found via machine.", installTimes.Count));

            return installTimes;
        }

        /// <summary>
        /// Reads install dates from HKEY_LOCAL_MACHINE, one package at a time. At each level only
        /// the first listed subkey is used: the first user, the first package app data key and the
        /// first install-date key.
        /// </summary>
        private Dictionary<string, DateTime> GetAppInstallTimesLegacyFromMachine(ScanContext script, List<MsStoreAppPackageDetails> packages, Action<string> progressCallback)
        {
            var installTimes = new Dictionary<string, DateTime>();

            progressCallback("Getting app install times from machine: " + script.CurrentUserSid);
            var instalUsers = WmiUtils.GetRegistryKeysWithWmi(RegistryConstants.PathMsStoreUsers + script.CurrentUserSid, script.ManagementScope,
                script.ConnectionOptions, RegHive.LocalMachine, true);

            // Without any user subkey under the machine's user path, no package is looked up and
            // the map stays empty.
            if (instalUsers?.Count > 0)
            {
                progressCallback(@"Found user results for all users.");
                foreach (var package in packages)
                {
                    var programId = package.ProgramId;
                    var allPackageInstallDates = WmiUtils.GetRegistryKeysWithWmi(RegistryConstants.PathMsStoreAppsPackageAppData + programId, script.ManagementScope,
                        script.ConnectionOptions, RegHive.LocalMachine, true);

                    if (allPackageInstallDates?.Count > 0)
                    {
                        // The first user key and the first package app data key are combined into
                        // a path relative to the package app data classes root.
                        var fullRegistryPath = instalUsers[0] + RegistryConstants.PathMsStoreAppsRelativeToUserHive + allPackageInstallDates[0];

                        var installDates = WmiUtils.GetRegistryKeysWithWmi(RegistryConstants.PathMsStoreAppsPackageAppDataClasses + fullRegistryPath, script.ManagementScope,
                            script.ConnectionOptions, RegHive.LocalMachine, true);

                        if (installDates?.Count > 0)
                        {
                            var data = WmiUtils.GetRegistryValueWithWmi(RegistryConstants.PathMsStoreAppsInstall + installDates[0],
                                RegistryConstants.NamePackageAppDataInstallTime, script.ManagementScope, script.ConnectionOptions, RegHive.LocalMachine, true);

                            if (data != null)
                            {
                                var installedDate = DateTime.FromFileTime(Convert.ToInt64(data)).Date;
                                // Add throws on a repeated ProgramId. That exception would reach
                                // the catch in ScanMsStoreApps, and the scan would report Failed.
                                installTimes.Add(programId, installedDate);
                            }
                        }
                    }
                }
            }

            return installTimes;
        }

        /// <summary>
        /// Builds a map from a shortened package family name to the Publisher value. It reads only
        /// manifest subkeys whose names start with a digit.
        /// </summary>
        private Dictionary<string, string> GetAppPublishersLegacy(ScanContext script, Action<string> progressCallback)
        {
            var appPublishers = new Dictionary<string, string>();

            var appResultsRegistryPath = script.CurrentUserSid + RegistryConstants.PathMsStoreAppsPackageManifest;
            progressCallback("Getting app publishers: " + appResultsRegistryPath);

            var appResults = WmiUtils.GetRegistryKeysWithWmi(appResultsRegistryPath, script.ManagementScope, script.ConnectionOptions, RegHive.Users, true) ?? new List<string>();
            foreach (var appResult in appResults.Where(WmiKeyStartsWithNumber))
            {
                var packageFamilyNameObject = WmiUtils.GetRegistryValueWithWmi(appResultsRegistryPath + "\\" + appResult + "\\", RegistryConstants.NameMsStoreAppsPackagePackageFamilyName, script.ManagementScope,
                    script.ConnectionOptions, RegHive.Users, true);

                if (packageFamilyNameObject != null)
                {
                    var packageFamilyName = (string) packageFamilyNameObject;
                    // Only family names that begin with "CN=" (case-sensitive) and contain an
                    // underscore are used. Others are skipped without reading the publisher.
                    if (packageFamilyName.StartsWith("CN=") && packageFamilyName.CaseInsensitiveContains("_"))
                    {
                        packageFamilyName = packageFamilyName.TrimStart("CN=".ToCharArray());
                        // Text from the first underscore onward is dropped, so the map key is just
                        // the part before it.
                        packageFamilyName = packageFamilyName.Substring(0, packageFamilyName.IndexOf("_", StringComparison.InvariantCultureIgnoreCase));
                        var publisherObject = WmiUtils.GetRegistryValueWithWmi(appResultsRegistryPath + "\\" + appResult + "\\", RegistryConstants.NameMsStoreAppsPackagePublisher, script.ManagementScope,
                            script.ConnectionOptions, RegHive.Users, true);

                        // For a repeated key, the first publisher read wins and later ones are
                        // ignored.
                        if (publisherObject != null && !appPublishers.ContainsKey(packageFamilyName))
                        {
                            appPublishers.Add(packageFamilyName, (string) publisherObject);
                        }
                    }
                }
            }

            progressCallback(string.Format("{0} results found.", appPublishers.Count));

            return appPublishers;
        }

        /// <summary>
        /// Delegates to MsStoreWmiOperations with the user's package manifest path.
        /// </summary>
        private Dictionary<string, string> GetAppPublishersPerformance(ScanContext script, Action<string> progressCallback)
        {
            var appResultsRegistryPath = script.CurrentUserSid + RegistryConstants.PathMsStoreAppsPackageManifest;
            progressCallback("Getting app publishers: " + appResultsRegistryPath);

            var appPublishers = script.WmiOperations.GetStoreAppPublishers(appResultsRegistryPath, RegHive.Users);

            progressCallback(string.Format("{0} publishers found.", appPublishers.Count));

            return appPublishers;
        }

        /// <summary>
        /// True when the key's first character parses as an int, so a digit, and false for letters
        /// or symbols.
        /// </summary>
        private bool WmiKeyStartsWithNumber(string key)
        {
            return int.TryParse(key.Substring(0, 1), out _);
        }

        /// <summary>
        /// Per-scan state passed to every helper. CurrentUserSid includes a trailing backslash and
        /// is only set once a logged-on user SID is present.
        /// </summary>
        private sealed class ScanContext
        {
            public MsStoreWmiOperations WmiOperations { get; set; }

            public ManagementScope ManagementScope { get; set; }

            public ConnectionOptions ConnectionOptions { get; set; }

            public string CurrentUserSid { get; set; }

            /// <summary>
            /// Maps an exact registry path string to its subkey names. Null listings are stored as
            /// empty lists by GetWmiKeyStructureCached.
            /// </summary>
            public Dictionary<string, List<string>> RegistryPathToKeysCache { get; set; }
        }
    }
}
