/*
 * Member names spell WMI class names exactly, so calling ToString on a value yields a usable class
 * name.
 */
namespace Ralvorix.Service.Domain.PerformanceCounters
{
    public enum WmiClasses
    {
        Win32_OperatingSystem,
        Win32_LogicalDisk,
        Win32_PerfFormattedData_PerfDisk_PhysicalDisk,
        Win32_PerfFormattedData_Tcpip_NetworkInterface,
        Win32_PerfFormattedData_PerfOS_Processor,
        Win32_PerfRawData_PerfOS_Processor,
    }
}
