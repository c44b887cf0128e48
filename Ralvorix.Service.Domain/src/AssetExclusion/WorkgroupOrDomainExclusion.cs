// ReSharper disable once CheckNamespace
namespace Ralvorix.Service.Domain.AssetExclusion;

/// <summary>
/// Excludes a whole workgroup or domain by name, optionally tied to a scanning server and a reason.
/// </summary>
public class WorkgroupOrDomainExclusion : AssetExclusion
{
    // ReSharper disable once SuggestBaseTypeForParameter
    public WorkgroupOrDomainExclusion()
    {
    }

    public string DomainName { get; set; }
    public string ServerName { get; set; }
    public string Comment { get; set; }
    public int? AssetExclusionReasonId { get; set; }
}
