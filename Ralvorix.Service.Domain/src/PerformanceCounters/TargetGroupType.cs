/*
 * Kinds of target group; None is zero, the default value.
 */
namespace Ralvorix.Service.Domain.PerformanceCounters
{
    public enum TargetGroupType
    {
        None = 0,
        AssetGroup = 1,
        Report = 2,
        AssetList = 3
    }
}
