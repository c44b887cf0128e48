/*
 * Exposes five read-only notifications for a local installation. Four concern Adp sync errors,
 * sync speed and attachments or comments that will not sync, and one concerns high service memory
 * use.
 */
namespace Ralvorix.Service.Domain.LocalInstallationNotifications
{
    public interface ILocalInstallationNotifications
    {
        LocalInstallationNotification AdpSyncInError { get; }

        LocalInstallationNotification AdpSyncSpeedIssue { get; }

        LocalInstallationNotification AdpAttachmentsWillNotSync { get; }

        LocalInstallationNotification AdpCommentsWillNotSync { get; }

        LocalInstallationNotification ServiceHighMemoryUsage { get; }
    }
}
