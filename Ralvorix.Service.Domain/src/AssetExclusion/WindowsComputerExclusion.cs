// ReSharper disable once CheckNamespace
namespace Ralvorix.Service.Domain.AssetExclusion;

/// <summary>
/// Excludes one Windows computer by asset name, optionally for a single scanning server only.
/// </summary>
public class WindowsComputerExclusion : AssetExclusion
{
    // ReSharper disable once SuggestBaseTypeForParameter
    public WindowsComputerExclusion()
    {
    }

    public string AssetName { get; set; }
    public string Comment { get; set; }

    public string ServerName { get; set; }
    public int? AssetExclusionReasonId { get; set; }
}
