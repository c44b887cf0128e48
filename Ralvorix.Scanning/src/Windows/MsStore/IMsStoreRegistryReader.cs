namespace Ralvorix.Scanning.Windows.MsStore
{
    /// <summary>
    /// Registry reads used for the Microsoft Store. GetDWord returns null when no value is given
    /// back.
    /// </summary>
    internal interface IMsStoreRegistryReader
    {
        /// <summary>Enumerate subkey names of the given registry key.</summary>
        RegistryKeyLookup EnumKeys(string key);

        /// <summary>Read a REG_DWORD value from a registry key.</summary>
        uint? GetDWord(string key, string valueName);
    }
    /// <summary>
    /// Found, NotFound and Error keep a missing key apart from a failed read.
    /// </summary>
    internal enum RegistryLookupStatus
    {
        Found,

        NotFound,

        Error,
    }
}
