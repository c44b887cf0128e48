/*
 * Lets code read and set a resource group id on any implementing type.
 */
namespace Ralvorix.Service.Domain.AzureScanning
{
    public interface IHasResourceGroup
    {
        int ResourceGroupId { get; set; }
    }
}
