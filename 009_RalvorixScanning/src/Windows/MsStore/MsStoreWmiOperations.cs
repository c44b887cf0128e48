using System;
using Ralvorix.Enums;
using Ralvorix.Scanning.Powershell;
using Ralvorix.Scanning.Windows;
using Ralvorix.Scanning.Windows.MsStore.Constants;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using System.Management;

namespace Ralvorix.Scanning.Windows.MsStore {
    /// <summary>
    /// Handles all WMI operations for gathering Microsoft Store app information.
    /// </summary>
    internal class MsStoreWmiOperations {
        /// <summary>
        /// Held for the lifetime of the instance; the constructor rejects null, so members can use
        /// it without checking.
        /// </summary>
        private readonly ManagementScope managementScope;
        private readonly ConnectionOptions connectionOptions;
        
        /// <summary>
        /// Initializes a new instance of the MsStoreWmiOperations class.
        /// </summary>
        /// <param name="managementScope">The management scope for WMI operations.</param>
        /// <param name="connectionOptions">The connection options for WMI operations.</param>
        public MsStoreWmiOperations(ManagementScope managementScope, ConnectionOptions connectionOptions) {
            // Fails fast on null so that a missing scope or options surfaces here rather than at
            // the first WMI call.
            this.managementScope = managementScope ?? throw new ArgumentNullException(nameof(managementScope));
            this.connectionOptions = connectionOptions ?? throw new ArgumentNullException(nameof(connectionOptions));
        }

        /// <summary>
        /// Safely executes a WMI operation with comprehensive error handling.
        /// </summary>
        private static T SafeExecute<T>(Func<T> operation, T defaultValue, string context) {
            // Every failure path returns defaultValue instead of rethrowing, so one failed query
            // is logged and the scan carries on.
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
                // Only COMExceptions with one of the three listed HResults are logged as class or
                // namespace unavailability; any other COMException falls through to the general
                // handler below and is logged at Error.
                Logger.LogSection(LogSection.MSSTORE, LogLevel.Warn, 
                    $"WMI class/namespace not available for {context}: {ex.Message} (HResult: {ex.HResult})", LoggingType.Audit);
                return defaultValue;
            }
            catch (ManagementException me) {
                // This handler is placed after the filtered COMException handler so WMI-specific
                // failures are logged at Warn rather than as general errors.
                Logger.LogSection(LogSection.MSSTORE, LogLevel.Warn, 
                    $"WMI management error accessing {context}: {me.Message}", LoggingType.Audit);
                return defaultValue;
            }
            catch (Exception ex) {
                // Catch-all logged at Error with the exception attached; it still returns
                // defaultValue, so callers cannot tell a failure from a real default result.
                Logger.LogSection(LogSection.MSSTORE, LogLevel.Error, ex, 
                    $"General failure accessing {context}: {ex.Message}", LoggingType.Audit);
                return defaultValue;
            }
        }

        /// <summary>
        /// Creates method parameters for StdRegProv operations with common structure.
        /// </summary>
        private ManagementBaseObject CreateMethodParameters(ManagementClass registryClass, RegHive hive) {
            var inParams = registryClass.GetMethodParameters(WmiConstants.STDREG_PROV_GET_STRING);
            // The hive is set on every parameter object built here; the key name is set separately
            // through SetKeyName.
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
