/*
 * Notification topics, numbered from 1, so a default zero matches no member.
 */
namespace Ralvorix.Service.Domain.Enums.LocalInstallationNotification
{
    public enum Category
    {
        NewFeatures = 1,
        FeaturesDisabled = 2,
        Licensing = 3,
        Cloud = 4,
        InstallationStatus = 5
    }
}
