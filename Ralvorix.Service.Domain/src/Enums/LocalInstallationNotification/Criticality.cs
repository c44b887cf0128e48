/*
 * Notification severity levels; Warning comes first, so a default zero reads as Warning.
 */
namespace Ralvorix.Service.Domain.Enums.LocalInstallationNotification
{
    public enum Criticality
    {
        Warning,
        Info,
        Error
    }
}
