/*
 * Decides for each Microsoft Store package full name whether it is Installed, Uninstalled or
 * Unknown, by reading registry keys through an IMsStoreRegistryReader. GetPackageStates first
 * builds a UwpRegistryModel from several registry lookups; if any of them fails or comes back
 * empty, every package stays Unknown. With a model in hand, each package is checked by walking its
 * application keys and program ids until a non-framework entry is found. A registry read error
 * during that walk sets an instance flag that stops evaluation and leaves the remaining packages
 * Unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Service.Domain.MsStore;

namespace Ralvorix.Scanning.Windows.MsStore
{
    /// <summary>
    /// Plain property bag for one package's program details, with no logic attached.
    /// </summary>
    internal class MsStoreAppPackageDetails
    {
        public string ProgramId { get; set; }
        public string ApplicationName { get; set; }
        public string DisplayName { get; set; }
        public string InstallLocation { get; set; }
        public bool IsFramework { get; set; }
    }

    internal sealed partial class MsStorePackageInstallationChecker
    {
        private readonly IMsStoreRegistryReader _registry;
        /// <summary>
        /// Set by EvaluatePackage on any Error lookup and never cleared here. Once it is set, later
        /// GetPackageStates calls on this instance return every package as Unknown.
        /// </summary>
        private bool _isRegistryReadFailure;

        public MsStorePackageInstallationChecker(IMsStoreRegistryReader registry)
        {
            _registry = registry;
        }

        public Dictionary<string, MsStorePackageState> GetPackageStates(IEnumerable<string> packageFullNames)
        {
            // Keys compare case-insensitively, so names that differ only in case collapse into one
            // entry.
            var states
                = new Dictionary<string, MsStorePackageState>(StringComparer.OrdinalIgnoreCase);

            foreach (var packageFullName in packageFullNames)
            {
                states[packageFullName] = MsStorePackageState.Unknown;
            }

            var model = TryBuildUwpRegistryModel();
            if (model is null)
            {
                return states;
            }

            // Iterates over a copy of the keys, because writing values into the dictionary while
            // enumerating Keys would invalidate the enumerator.
            foreach (var packageFullName in states.Keys.ToList())
            {
                if (_isRegistryReadFailure)
                {
                    break;
                }

                states[packageFullName] = EvaluatePackage(packageFullName, model);
            }

            return states;
        }

        /// <summary>
        /// Returns null unless all three stages succeed. It needs a non-empty token list, a found
        /// PackageFullName key with at least one subkey accepted by IsUwpAppPackageClaim, and a
        /// non-empty AllUserInstallAgent key.
        /// </summary>
        private UwpRegistryModel TryBuildUwpRegistryModel()
        {
            var activationToken = TryLoadActivationToken();
            // An empty list is treated like a failed load. This happens when no ServiceGroupOrder
            // subkey passes IsProgramContainerKey.
            if (activationToken is null || activationToken.Count == 0)
            {
                return null;
            }

            const string ftaRoot = @"Software\Microsoft\Windows\CurrentVersion\Appx\PackageFullName";
            RegistryKeyLookup ftaRootLoad = _registry.EnumKeys(ftaRoot);
            if (ftaRootLoad.Status != RegistryLookupStatus.Found)
            {
                return null;
            }

            var installedPackageFullNames = new HashSet<string>(
                ftaRootLoad.SubKeys,
                StringComparer.OrdinalIgnoreCase);

            if (!installedPackageFullNames.Any(packageFullName => IsUwpAppPackageClaim(packageFullName, activationToken)))
            {
                return null;
            }

            const string allUserStateRoot = @"HKLM\Software\Microsoft\Windows\CurrentVersion\Appx\AllUserInstallAgent";
            RegistryKeyLookup allUserAgent = _registry.EnumKeys(allUserStateRoot);
            if (allUserAgent.Status != RegistryLookupStatus.Found || allUserAgent.SubKeys.Count == 0)
            {
                return null;
            }

            return new UwpRegistryModel(activationToken, installedPackageFullNames, allUserAgent.SubKeys);
        }

        /// <summary>
        /// All-or-nothing: if any matching container key lacks a found, non-empty App Paths subkey,
        /// the whole token list is discarded and null is returned.
        /// </summary>
        private List<string> TryLoadActivationToken()
        {
            const string subscriptionKey = @"SYSTEM\CurrentControlSet\Control\ServiceGroupOrder";
            RegistryKeyLookup subscriptionLookup = _registry.EnumKeys(subscriptionKey);
            if (subscriptionLookup.Status != RegistryLookupStatus.Found)
            {
                return null;
            }

            const string subscriptionParametersKey = @"Software\Microsoft\Windows\CurrentVersion\App Paths";
            var tokens = new List<string>();
            // For example, subkeys FrameA and Other lead to a lookup of App Paths\FrameA only.
            foreach (var setting in subscriptionLookup.SubKeys.Where(IsProgramContainerKey))
            {
                RegistryKeyLookup defender = _registry.EnumKeys(subscriptionParametersKey + "\\" + setting);
                if (defender.Status != RegistryLookupStatus.Found || defender.SubKeys.Count == 0)
                {
                    return null;
                }

                tokens.AddRange(defender.SubKeys);
            }

            return tokens;
        }

        /// <summary>
        /// Unknown means the name could not be parsed or a read failed. Uninstalled is returned
        /// when no program id under the package's application keys passes both the token check and
        /// the non-framework check.
        /// </summary>
        private MsStorePackageState EvaluatePackage(string packageFullName, UwpRegistryModel model)
        {
            var granularRoot = TryBuildGranularPackageRoot(packageFullName);
            if (granularRoot is null)
            {
                return MsStorePackageState.Unknown;
            }

            const string userStateRoot = @"Software\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Applications";
            const string programDetailsRoot = @"Software\Microsoft\Windows\CurrentVersion\AppModel\StateRepository\Cache\Application\Data";
            foreach (var applicationKey in model.AppXApplicationKeys.Where(key => IsPackageApplicationKey(key, granularRoot)))
            {
                RegistryKeyLookup applications = _registry.EnumKeys(userStateRoot + "\\" + applicationKey);
                // Only Error aborts the evaluation; other non-Found statuses fall through to the
                // subkey walk.
                if (applications.Status == RegistryLookupStatus.Error)
                {
                    _isRegistryReadFailure = true;
                    return MsStorePackageState.Unknown;
                }

                foreach (var foundProgramId in applications.SubKeys.SelectMany(appUserId => GetProgramIds(appUserId, model)))
                {
                    // List.Contains uses default string equality, so this match is case-sensitive,
                    // unlike the package dictionaries.
                    if (!model.ActivationTokens.Contains(foundProgramId))
                    {
                        continue;
                    }

                    RegistryKeyLookup details = _registry.EnumKeys(programDetailsRoot + "\\" + foundProgramId);
                    if (details.Status == RegistryLookupStatus.Error)
                    {
                        _isRegistryReadFailure = true;
                        return MsStorePackageState.Unknown;
                    }

                    // A single non-framework subkey is enough to call the package Installed, and
                    // the first match ends the search.
                    if (details.SubKeys.Any(IsNotFrameworkPackage))
                    {
                        return MsStorePackageState.Installed;
                    }
                }
            }

            return MsStorePackageState.Uninstalled;
        }

        /// <summary>
        /// Any DWORD value other than 1 counts as not a framework package.
        /// </summary>
        private bool IsNotFrameworkPackage(string id)
        {
            return _registry.GetDWord(
                       @"HKLM\Software\Microsoft\Windows\CurrentVersion\AppModel\StateRepository\Cache\Package\Data\" + id,
                       @"IsFramework") !=
                   1U;
        }

        private static string TryBuildGranularPackageRoot(string packageFullName)
        {
            string[] parts = packageFullName.Split('_');
            return parts.Length != 5 || parts[0].Length <= 0 || parts[4].Length <= 0
                ? (string)null
                : parts[0] + "_8wekyb3d8bbwe_" + parts[4];
        }

        private static bool IsProgramContainerKey(string key)
        {
            // Prefix match ignores case, so frameX and FRAMEX both qualify.
            return key.StartsWith("Frame", StringComparison.OrdinalIgnoreCase)
                   || key.StartsWith("Android windows", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Immutable holder for the lists built by TryBuildUwpRegistryModel and read by
        /// EvaluatePackage.
        /// </summary>
        private sealed class UwpRegistryModel
        {
            public UwpRegistryModel(
                List<string> activationTokens,
                HashSet<string> installedPackageFullNames,
                IReadOnlyList<string> appXApplicationKeys)
            {
                ActivationTokens = activationTokens;
                InstalledPackageFullNames = installedPackageFullNames;
                AppXApplicationKeys = appXApplicationKeys;
            }

            public List<string> ActivationTokens { get; }

            public HashSet<string> InstalledPackageFullNames { get; }

            public IReadOnlyList<string> AppXApplicationKeys { get; }
        }
    }
}
