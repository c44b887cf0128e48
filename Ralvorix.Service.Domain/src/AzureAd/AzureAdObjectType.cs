/*
 * Separates device, group and user objects, numbered 0, 1 and 2.
 */
namespace Ralvorix.Service.Domain.AzureAd
{
    public enum AzureAdObjectType
    {
        AzureAdDevice,
        AzureAdGroup,
        AzureAdUser
    }
}
