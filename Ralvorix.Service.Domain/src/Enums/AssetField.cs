/*
 * Asset fields numbered 0 to 6 in declared order.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum AssetField
    {
        AssetType,
        Manufacturer,
        Model,
        OsCode,
        Version,
        BuildNumber,
        SerialNumber
    }
}
