/*
 * Builds Store package registry paths and value names from two base keys: the AppModel key under a
 * user's classes and the Appx all-user store.
 */
namespace Ralvorix.Scanning.Windows.MsStore.Constants
{
    /// <summary>
    /// Registry keys and values of Store (AppX) packages. Paths starting with "\" follow a user's
    /// SID in the Users hive; the others are under HKEY_LOCAL_MACHINE.
    /// </summary>
    internal static class RegistryConstants
    {
        private const string AppModel = @"Software\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppModel";
        private const string Appx = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore";

        public const string PathMsStoreApps = @"\Software\Classes\Local Settings\MrtCache";
        /// <summary>
        /// Expands to \Software\Classes\Local
        /// Settings\Software\Microsoft\Windows\CurrentVersion\AppModel\Repository\Packages;
        /// PathMsStoreAppsClasses holds the identical text.
        /// </summary>
        public const string PathMsStoreAppsPackages = @"\" + AppModel + @"\Repository\Packages";
        public const string PathMsStoreAppsClasses = @"\" + AppModel + @"\Repository\Packages";
        public const string PathMsStoreAppsSystemAppData = @"\" + AppModel + @"\SystemAppData";
        public const string PathMsStoreAppsPackageManifest = @"\" + AppModel + @"\PackageRepository\Packages";
        /// <summary>
        /// PathMsStoreUsers and PathMsStoreAppsPackageAppDataClasses are the same string, the Appx
        /// store key with a trailing backslash.
        /// </summary>
        public const string PathMsStoreUsers = Appx + @"\";
        public const string PathMsStoreAppsPackageAppData = Appx + @"\Applications\";
        public const string PathMsStoreAppsPackageAppDataClasses = Appx + @"\";
        /// <summary>
        /// Holds only the leading backslash that the user-relative paths begin with.
        /// </summary>
        public const string PathMsStoreAppsRelativeToUserHive = @"\";
        public const string PathMsStoreAppsInstall = Appx + @"\InstallTimes\";

        /// <summary>
        /// NameMsTools_MsStore_InstallerName also reads "DisplayName", and both publisher names
        /// read "Publisher".
        /// </summary>
        public const string NameMsStoreAppsDisplayName = "DisplayName";
        public const string NameMsStoreAppsPackageInstallLocation = "PackageRootFolder";
        public const string NameMsStoreAppsPackageIsFramework = "IsFramework";
        public const string NameMsStoreAppsPublisher = "Publisher";
        public const string NameMsStoreAppsPackagePackageFamilyName = "PackageFamilyName";
        public const string NameMsStoreAppsPackagePublisher = "Publisher";
        public const string NameMsTools_MsStore_InstallerName = "DisplayName";
        public const string NamePackageAppDataInstallTime = "InstallTime";
    }
}
