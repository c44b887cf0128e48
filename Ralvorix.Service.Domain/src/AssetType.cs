/*
 * Names an asset type, with icons in three sizes, a last change time and an optional cloud id.
 */
using System;

namespace Ralvorix.Service.Domain;

public class AssetType
{
    public int Id { get; set; }
    public string AssetTypename { get; set; }
    public string AssetTypeIcon10 { get; set; }
    public string AssetTypeIcon16 { get; set; }
    public string AssetTypeIcon48 { get; set; }
    public DateTime LastChanged { get; set; }
    public string? CloudId { get; set; }
}
