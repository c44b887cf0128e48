/*
 * Asset creation origins numbered 0 to 4, with Unknown as zero.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum AssetCreatedBy
    {
        Unknown,
        Ralvorix,
        OnPremWebsite,
        Import,
        NetworkDiscovery
    }
}
