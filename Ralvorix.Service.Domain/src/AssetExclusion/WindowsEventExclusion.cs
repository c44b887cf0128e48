// ReSharper disable once CheckNamespace
namespace Ralvorix.Service.Domain.AssetExclusion;

/// <summary>
/// Excludes Windows events by name and optional event code; it has no server or reason field.
/// </summary>
public class WindowsEventExclusion : AssetExclusion
{
    // ReSharper disable once SuggestBaseTypeForParameter
    public WindowsEventExclusion()
    {
    }

    public string EventName { get; set; }
    public int? EventCode { get; set; }
    public string Comment { get; set; }
}
