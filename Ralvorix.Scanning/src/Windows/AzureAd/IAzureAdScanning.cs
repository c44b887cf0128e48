namespace Ralvorix.Scanning.Windows.AzureAd
{
    /// <summary>
    /// Provides methods for scanning Azure Active Directory information on Windows systems
    /// </summary>
    public interface IAzureAdScanning
    {
        /// <summary>
        /// Determines if the current Windows machine is joined to Azure Active Directory
        /// </summary>
        /// <returns>True if the device is joined to Azure AD, false otherwise</returns>
        bool IsAzureAdJoined();
    }
}
