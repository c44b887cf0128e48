/*
 * CPU counter properties: the idle percentage and the raw system timestamp in 100-nanosecond
 * units.
 */
namespace Ralvorix.Service.Domain.PerformanceCounters
{
    public enum ProcessorPerformanceProperties
    {
        PercentIdleTime,
        TimeStamp_Sys100NS,
    }
}
