/*
 * Tells default rules from custom ones, pinned to 0 and 1.
 */
namespace Ralvorix.Service.Domain.AzureScanning
{
    public enum SecurityRuleType
    {
        Default = 0,
        Custom = 1,
    }
}
