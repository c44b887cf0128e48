// ReSharper disable once CheckNamespace
namespace Ralvorix.Service.Domain.AssetExclusion;

/// <summary>
/// Excludes a single IP address, held as text, optionally limited to one scanning server.
/// </summary>
public class IpExclusion : AssetExclusion
{
    // ReSharper disable once SuggestBaseTypeForParameter
    public IpExclusion()
    {
    }

    public string IpAddress { get; set; }
    public string ServerName { get; set; }
    public string Comment { get; set; }
    public int? AssetExclusionReasonId { get; set; }
}
