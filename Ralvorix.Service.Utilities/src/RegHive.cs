using System;

namespace Ralvorix.Service.Utilities
{
    /// <summary>
    /// Represents a Windows registry hive.
    /// </summary>
    [CLSCompliant(false)]
    public enum RegHive : uint
    {
        /// <summary>Represents the Windows registry HKEY_CLASSES_ROOT hive.</summary>
        HKEY_CLASSES_ROOT = 0x80000000,
        /// <summary>Represents the Windows registry HKEY_CURRENT_USER hive.</summary>
        HKEY_CURRENT_USER,
        /// <summary>Represents the Windows registry HKEY_LOCAL_MACHINE hive.</summary>
        HKEY_LOCAL_MACHINE,
        /// <summary>Represents the Windows registry HKEY_USERS hive.</summary>
        HKEY_USERS,
        /// <summary>Represents the Windows registry HKEY_CURRENT_CONFIG hive.</summary>
        HKEY_CURRENT_CONFIG = 0x80000005,

        // Short names the callers use for the same hives.
        Users = HKEY_USERS,
        LocalMachine = HKEY_LOCAL_MACHINE,
        HKLM = HKEY_LOCAL_MACHINE
    }
}
