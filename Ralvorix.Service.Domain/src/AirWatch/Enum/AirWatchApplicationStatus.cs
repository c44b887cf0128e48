namespace Ralvorix.Service.Domain.AirWatch.Enum
{
    /// <summary>
    /// Install status of an app on a device; the numbers are the codes that the service sends.
    /// </summary>
    public enum AirWatchApplicationStatus
    {
        PendingInstall = 1,
        Installed = 2,
        PendingRemoval = 3,
        Removed = 4,
        Unknown = 5
    }
}
