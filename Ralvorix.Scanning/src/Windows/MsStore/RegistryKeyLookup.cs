using System;
using System.Collections.Generic;
using System.Management;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Scanning.Windows.MsStore.Constants;

namespace Ralvorix.Scanning.Windows.MsStore {

    /// <summary>
    /// Distinguishes a lookup of a missing registry key from an actual failure. In
    /// particular the WMI StdRegProv.EnumKey method signals a missing key with ReturnValue = 2
    /// (ERROR_FILE_NOT_FOUND), which is reported as NotFound rather than as an error.
    /// </summary>
    internal sealed class RegistryKeyLookup {
        /// <summary>
        /// Status and SubKeys are set once in the constructor and never change afterwards.
        /// </summary>
        private readonly RegistryLookupStatus status;
        private readonly IReadOnlyList<string> subKeys;

        private RegistryKeyLookup(RegistryLookupStatus statusValue, IReadOnlyList<string> subKeyValues) {
            status = statusValue;
            subKeys = subKeyValues;
        }

        public RegistryLookupStatus Status {
            get {
                return status;
            }
        }

        /// <summary>
        /// Never null: each factory supplies an empty array when it has no subkeys, so callers can
        /// enumerate without checking Status first.
        /// </summary>
        public IReadOnlyList<string> SubKeys {
            get {
                return subKeys;
            }
        }

        public static RegistryKeyLookup Found(IReadOnlyList<string> subKeys) {
            // A null subkey list is stored as an empty array. This keeps the non-null rule for
            // SubKeys, so a key that exists but has no children is still Found.
            return new RegistryKeyLookup(RegistryLookupStatus.Found, subKeys ?? Array.Empty<string>());
        }

        public static RegistryKeyLookup NotFound() {
            return new RegistryKeyLookup(RegistryLookupStatus.NotFound, Array.Empty<string>());
        }

        /// <summary>
        /// Covers every outcome other than success or a missing key, including exceptions, so
        /// callers can skip a failed key without mistaking it for an absent one.
        /// </summary>
        public static RegistryKeyLookup Error() {
            return new RegistryKeyLookup(RegistryLookupStatus.Error, Array.Empty<string>());
        }
    }
}
