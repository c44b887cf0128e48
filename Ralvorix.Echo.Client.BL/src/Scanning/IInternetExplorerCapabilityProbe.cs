namespace Ralvorix.Echo.Client.BL.Scanning
{
    /// <summary>
    /// Defines a probe that checks whether Internet Explorer is installed and capable in the runtime environment.
    /// </summary>
    public interface IInternetExplorerCapabilityProbe
    {
        /// <summary>
        /// Determines if IE is installed
        /// </summary>
        /// <returns>True if IE is installed</returns>
        bool IsInternetExplorerInstalled();
    }
}
