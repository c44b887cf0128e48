/*
 * Holds one software catalog record as settable properties plus a list of integer ids. Two fluent
 * setters each change one field and return the same object, so calls can be chained.
 */
using Ralvorix.Service.Domain.Interfaces;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Service.Domain.Recognition;

/// <summary>
///     For storing software in the catalog.
/// </summary>
public class CatalogSoftware : IBigEntity, ICatalogSoftwareEntity
{
    /// <summary>
    /// Starts as an empty list so callers can add ids without a null check, though the public
    /// setter can still replace it with null.
    /// </summary>
    public List<int> SoftwareIds { get; set; } = new();

    public CatalogSoftware() { }

    public long Id { get; set; }
    public string RawHash { get; set; }
    public string NreHash { get; set; }
    public string Type { get; set; }
    public string Category { get; set; }
    public string Brand { get; set; }
    public string Name { get; set; }
    public string Version { get; set; }
    public string MarketVersion { get; set; }
    public string Build { get; set; }
    public string Edition { get; set; }
    public string Architecture { get; set; }
    public string Language { get; set; }
    public string Cpe { get; set; }
    public long? BrandId { get; set; }
    public AssetTypes AssetType { get; set; }
    public DateTime LastOnlineUpdateTimeUtc { get; set; }

    /// <summary>
    /// Like SetAssetType below, it returns this, so
    /// record.SetLastOnlineUpdateTimeUtc(now).SetAssetType(type) updates one object in a single
    /// expression.
    /// </summary>
    public CatalogSoftware SetLastOnlineUpdateTimeUtc(DateTime value)
    {
        LastOnlineUpdateTimeUtc = value;
        return this;
    }

    public CatalogSoftware SetAssetType(AssetTypes value)
    {
        AssetType = value;
        return this;
    }
}
