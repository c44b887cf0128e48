/*
 * Holds an exclusion reason as an integer Id with optional descriptive text.
 */
namespace Ralvorix.Service.Domain.AssetExclusion;

public class AssetExclusionReason
{
    public AssetExclusionReason()
    {
    }


        public int Id { get; set; }

        public string? AssetExclusionReasonText { get; set; }
}
