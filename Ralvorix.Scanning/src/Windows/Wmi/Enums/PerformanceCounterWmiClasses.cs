/*
 * Names the WMI classes queried for performance data: operating system, logical disk, physical
 * disk, network interface and processor.
 */
namespace Ralvorix.Scanning.Windows.Wmi.Enums
{
    public enum PerformanceCounterWmiClasses
    {
        Win32_OperatingSystem,
        Win32_LogicalDisk,
        Win32_PerfFormattedData_PerfDisk_PhysicalDisk,
        Win32_PerfFormattedData_Tcpip_NetworkInterface,
        Win32_PerfFormattedData_PerfOS_Processor,
        Win32_PerfRawData_PerfOS_Processor
    }
}
