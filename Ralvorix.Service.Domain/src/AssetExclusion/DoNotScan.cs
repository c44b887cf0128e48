// ReSharper disable once CheckNamespace
namespace Ralvorix.Service.Domain.AssetExclusion;

/// <summary>
/// Does not derive from AssetExclusion; it names one asset by AssetName and ties it to a scan
/// server through ServerName.
/// </summary>
public class DoNotScan
{
    public DoNotScan()
    {
    }

    public int Id { get; set; }
    public string AssetName { get; set; }
    public string Comment { get; set; }

    public string ServerName { get; set; }

    /// <summary>
    /// Null means no reason is recorded.
    /// </summary>
    public int? AssetExclusionReasonId { get; set; }

    public AsServer ScanServer { get; set; }

    public AssetExclusionReason AssetExclusionReason { get; set; }
}
