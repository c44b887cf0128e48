/*
 * Memory property names as exposed by Win32_OperatingSystem in WMI.
 */
namespace Ralvorix.Service.Domain.PerformanceCounters
{
    public enum MemoryPerformanceProperties
    {
        FreePhysicalMemory,
        TotalVisibleMemorySize
    }
}
