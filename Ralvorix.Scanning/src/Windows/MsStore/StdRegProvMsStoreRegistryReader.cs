/*
 * Lists HKLM subkeys and reads DWORD values through a single StdRegProv ManagementClass held for
 * the reader's lifetime. EnumKeys maps the provider's return code to a RegistryKeyLookup of Found,
 * NotFound or Error. GetDWord turns every failure into null. Both methods catch and log all
 * exceptions, so callers only ever see these result values.
 */
using System;
using System.Management;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Scanning.Windows.MsStore.Constants;

namespace Ralvorix.Scanning.Windows.MsStore {

    /// <summary>
    /// Reads HKLM registry keys and values by invoking StdRegProv's EnumKey/GetDWORDValue methods over WMI.
    /// The ManagementClass is bound once to the given scope and reused for every call.
    /// </summary>
    internal sealed class StdRegProvMsStoreRegistryReader : IMsStoreRegistryReader, System.IDisposable {
        private readonly ManagementClass stdRegProv;

        public StdRegProvMsStoreRegistryReader(ManagementScope scope) {
            // Each call below fixes the hive to HKEY_LOCAL_MACHINE, so this class is bound to the
            // scope only, not to any hive.
            stdRegProv = new ManagementClass(scope, new ManagementPath(WmiConstants.STDREG_PROV_CLASS), null);
        }

        public RegistryKeyLookup EnumKeys(string key) {
            try {
                // The parameter and result objects are disposed after each call. Only stdRegProv
                // lives across calls.
                using (var inParams = stdRegProv.GetMethodParameters(WmiConstants.STDREG_PROV_ENUM_KEY)) {
                    inParams[WmiConstants.PARAM_HIVE] = RegHive.HKEY_LOCAL_MACHINE;
                    inParams[WmiConstants.PARAM_KEY_NAME] = key;
                    using (var mgmtBaseObject = stdRegProv.InvokeMethod(WmiConstants.STDREG_PROV_ENUM_KEY, inParams, ScanUtils.DefaultInvokeOptions())) {
                        // A null result, or a return value that is not a uint, falls to the
                        // default branch.
                        switch (mgmtBaseObject?[WmiConstants.RET_VALUE]) {
                            case uint returnCode when returnCode == 0u:
                                // If the subkey array is null or not a string[], Found stores an
                                // empty array, so SubKeys is never null.
                                return RegistryKeyLookup.Found(mgmtBaseObject[WmiConstants.PARAM_SUB_KEYS] as string[]);
                            case uint returnCode when returnCode == 2u:
                                return RegistryKeyLookup.NotFound();
                            case uint otherCode:
                                Logger.LogSection(LogSection.MSSTORE, LogLevel.Warn,
                                    $"[MSStore] StdRegProv.EnumKey failed with WMI return {otherCode} for key '{key}'.", LoggingType.Audit);
                                return RegistryKeyLookup.Error();
                            default:
                                Logger.LogSection(LogSection.MSSTORE, LogLevel.Warn,
                                    $"[MSStore] Unexpected StdRegProv.EnumKey result for key '{key}'.", LoggingType.Audit);
                                return RegistryKeyLookup.Error();
                        }
                    }
                }
            }
            catch (Exception ex) {
                Logger.LogSection(LogSection.MSSTORE, LogLevel.Warn, ex,
                    $"[MSStore] Failed to enumerate subkeys of '{key}'.", LoggingType.Audit);
                return RegistryKeyLookup.Error();
            }
        }

        public uint? GetDWord(string key, string valueName) {
            try {
                using (var inParams = stdRegProv.GetMethodParameters(WmiConstants.STDREG_PROV_GET_DWORD)) {
                    inParams[WmiConstants.PARAM_HIVE] = RegHive.HKEY_LOCAL_MACHINE;
                    inParams[WmiConstants.PARAM_KEY_NAME] = key;
                    inParams[WmiConstants.PARAM_VALUE_NAME] = valueName;
                    using (var mgmtBaseObject = stdRegProv.InvokeMethod(WmiConstants.STDREG_PROV_GET_DWORD, inParams, ScanUtils.DefaultInvokeOptions())) {
                        // Success needs both a zero return code and a uint value. A missing value,
                        // a failure code and an exception all return null, so callers cannot tell
                        // them apart.
                        if (mgmtBaseObject?[WmiConstants.RET_VALUE] is uint returnCode && returnCode == 0u &&
                            mgmtBaseObject[WmiConstants.PARAM_UVALUE] is uint dwordValue) {
                            return dwordValue;
                        }
                        return null;
                    }
                }
            }
            catch (Exception ex) {
                // Logged at Debug, unlike the Warn entries in EnumKeys.
                Logger.LogSection(LogSection.MSSTORE, LogLevel.Debug, ex,
                    $"[MSStore] Failed to read DWORD under '{key}' value '{valueName}'.", LoggingType.Audit);
                return null;
            }
        }

        /// <summary>
        /// Releases the one ManagementClass that both read methods share, so call it only after the
        /// last read.
        /// </summary>
        public void Dispose() {
            stdRegProv.Dispose();
        }
    }
}
