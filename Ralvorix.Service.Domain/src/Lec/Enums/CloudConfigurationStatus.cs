/*
 * Cloud configuration states, with sparse fixed values one, four, five and seven.
 */
namespace Ralvorix.Service.Domain.Lec.Enums
{
    public enum CloudConfigurationStatus
    {
        Linked = 1,
        Syncing = 4,
        Error = 5,
        Deleting = 7
    }
}
