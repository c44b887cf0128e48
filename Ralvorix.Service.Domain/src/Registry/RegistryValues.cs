/*
 * Builds RegistryValue descriptors for fixed values under HKEY_LOCAL_MACHINE. Every method call or
 * property read creates a new object, so a caller can modify one without affecting others. The
 * three version lookups take a flag that moves the key into the Wow6432Node branch.
 */
using Ralvorix.Service.Utilities;

namespace Ralvorix.Service.Domain.Registry;

public static class RegistryValues
{
    /// <summary>
    /// With is32Bit true, the key is SOFTWARE\Wow6432Node\Microsoft\Windows NT\CurrentVersion\,
    /// otherwise the same path without Wow6432Node. Ubr and DisplayVersion below follow the same
    /// rule.
    /// </summary>
    public static RegistryValue ReleaseId(bool is32Bit = false)
    {
        return new RegistryValue
        {
            RegHive = RegHive.HKEY_LOCAL_MACHINE,
            Key = is32Bit
                ? "SOFTWARE\\Wow6432Node\\Microsoft\\Windows NT\\CurrentVersion\\"
                : "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\",
            Value = "ReleaseId"
        };
    }

    public static RegistryValue Ubr(bool is32Bit = false)
    {
        return new RegistryValue
        {
            RegHive = RegHive.HKEY_LOCAL_MACHINE,
            Key = is32Bit
                ? "SOFTWARE\\Wow6432Node\\Microsoft\\Windows NT\\CurrentVersion\\"
                : "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\",
            Value = "UBR"
        };
    }

    public static RegistryValue DisplayVersion(bool is32Bit = false)
    {
        return new RegistryValue
        {
            RegHive = RegHive.HKEY_LOCAL_MACHINE,
            Key = is32Bit
                ? "SOFTWARE\\Wow6432Node\\Microsoft\\Windows NT\\CurrentVersion\\"
                : "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\",
            Value = "DisplayVersion"
        };
    }

    /// <summary>
    /// Being expression-bodied, every read builds a fresh descriptor, and unlike the methods above
    /// it has no Wow6432Node variant.
    /// </summary>
    public static RegistryValue WinDir => new RegistryValue
    {
        RegHive = RegHive.HKEY_LOCAL_MACHINE,
        Key = "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\",
        Value = "WinDir"
    };
        
    public static RegistryValue SystemRoot => new RegistryValue
    {
        RegHive = RegHive.HKEY_LOCAL_MACHINE,
        Key = "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\",
        Value = "SystemRoot"
    };

    /// <summary>
    /// The identifier is appended after the trailing backslash with no checks, so identifier "abc"
    /// gives SYSTEM\CurrentControlSet\Control\Keyboard Layouts\abc.
    /// </summary>
    public static RegistryValue KeyboardLayout(string identifier, string value)
    {
        return new RegistryValue
        {
            RegHive = RegHive.HKEY_LOCAL_MACHINE,
            Key = @"SYSTEM\CurrentControlSet\Control\Keyboard Layouts\" + identifier,
            Value = value
        };
    }
}
