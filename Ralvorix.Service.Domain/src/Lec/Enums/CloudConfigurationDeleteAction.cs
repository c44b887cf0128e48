/*
 * Choices when deleting a cloud configuration: unlink and keep the data, or unlink and remove it.
 */
namespace Ralvorix.Service.Domain.Lec.Enums
{
    public enum CloudConfigurationDeleteAction
    {
        UnlinkInstallationKeepData = 0,
        UnlinkInstallationRemoveData = 1
    }
}
