/*
 * Member names match WMI property names, such as FreeSpace and Size on Win32_LogicalDisk.
 */
namespace Ralvorix.Service.Domain.PerformanceCounters
{
    public enum DiskPerformanceProperties
    {
        FreeSpace,
        Size,
        DiskTransfersPersec,
        DiskWritesPersec,
        DiskReadsPersec,
        Name
    }
}
