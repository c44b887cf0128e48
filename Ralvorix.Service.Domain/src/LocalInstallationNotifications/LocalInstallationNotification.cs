namespace Ralvorix.Service.Domain.LocalInstallationNotifications
{
    /// <summary>
    /// One notification of ILocalInstallationNotifications. No code reads or writes its members, so
    /// it holds none.
    /// </summary>
    public class LocalInstallationNotification
    {
    }
}
