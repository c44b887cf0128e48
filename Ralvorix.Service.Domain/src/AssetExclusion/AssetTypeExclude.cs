// ReSharper disable once CheckNamespace
namespace Ralvorix.Service.Domain.AssetExclusion;

/// <summary>
/// Exclusion keyed by asset type, where AssetTypeId and ServerName pair with the AssetType and
/// ScanServer navigations.
/// </summary>
public class AssetTypeExclude : AssetExclusion
{
    // ReSharper disable once SuggestBaseTypeForParameter
    public AssetTypeExclude()
    {
    }

    public int AssetTypeId { get; set; }
    public string ServerName { get; set; }
    public string Comment { get; set; }
    /// <summary>
    /// Nullable, so an exclusion may have no reason; when it is set it pairs with
    /// AssetExclusionReason.
    /// </summary>
    public int? AssetExclusionReasonId { get; set; }

    public AsServer ScanServer { get; set; }
    public AssetType AssetType { get; set; }
    public AssetExclusionReason AssetExclusionReason { get; set; }
}
