/*
 * Filter kinds numbered 0 to 2, with None as the default zero value.
 */
namespace Ralvorix.Service.Domain.AzureScanning
{
    public enum AzureFilterType
    {
        None,
        Subscription,
        ResourceGroupName
    }
}
