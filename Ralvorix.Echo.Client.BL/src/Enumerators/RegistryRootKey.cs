namespace Ralvorix.Echo.Client.BL.Enumerators
{
    /// <summary>
    /// Registry Root keys for IO
    /// </summary>
    public enum RegistryRootKey : uint
    {
        /// <summary>
        /// clasess root
        /// </summary>
        HKEY_CLASSES_ROOT = 0x80000000,

        /// <summary>
        /// HK current user
        /// </summary>
        HKEY_CURRENT_USER = 0x80000001,

        /// <summary>
        /// HK local machine
        /// </summary>
        HKEY_LOCAL_MACHINE = 0x80000002,

        /// <summary>
        /// HK users
        /// </summary>
        HKEY_USERS = 0x80000003,

        /// <summary>
        /// HK current config
        /// </summary>
        HKEY_CURRENT_CONFIG = 0x80000005
    }
}
