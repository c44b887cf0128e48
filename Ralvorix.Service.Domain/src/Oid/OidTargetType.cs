/*
 * Oid target kinds, from a single asset up to reports, numbered one to six.
 */
namespace Ralvorix.Service.Domain.Oid
{
    public enum OidTargetType
    {
        Asset = 1,
        AssetType = 2,
        AssetGroup = 3,
        DynamicAssetGroup = 4,
        IPRange = 5,
        Report = 6
    }
}
