namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Enum
{
    /// <summary>
    /// Install status of an app on a device; the numbers are the codes that the service sends, and
    /// 5 is the one that unknown codes fall back to.
    /// </summary>
    public enum VMwareWorkspaceOneUemApplicationStatus
    {
        PendingInstall = 1,
        Installed = 2,
        PendingRemoval = 3,
        Removed = 4,
        Unknown = 5
    }
}
