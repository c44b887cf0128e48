using System;

namespace Ralvorix.Service.Domain.PerformanceCounters
{
    /// <summary>
    /// Group metrics (starting at 1) are still represented by powers of two so bitwise operators work as expected.
    /// </summary>
    [Flags]
    public enum PerformanceMetrics : long
    {
        /// <summary>
        /// Uses a long base so more than 31 single-bit metrics fit. Each single metric must be a
        /// distinct power of two; the groups are ORs of them. For example, Memory = 2|4|8 = 14 and
        /// All = 4095.
        /// </summary>
        None = 0,
        CpuUsage = 1, // Cpu group starts here
        FreePhysicalMemory = 2, // Memory group starts here
        UsedPhysicalMemory = 4,
        TotalVisibleMemorySize = 8,
        NetworkBytesTotalPerSec = 16, // Network group starts here
        NetworkBytesReceivedPerSec = 32,
        NetworkBytesSentPerSec = 64,
        DiskUsedSpace = 128, // DiskSizeInfo group starts here
        DiskSize = 256,
        DiskTransfersPerSec = 512, // DiskIoInfo group starts here
        DiskWritesPerSec = 1024,
        DiskReadsPerSec = 2048,
        /// <summary>
        /// Composite groups; adding a new metric bit also means adding it to its group and to All.
        /// </summary>
        Cpu = CpuUsage,
        Memory = FreePhysicalMemory | UsedPhysicalMemory | TotalVisibleMemorySize,
        Network = NetworkBytesTotalPerSec | NetworkBytesReceivedPerSec | NetworkBytesSentPerSec,
        DiskSizeInfo = DiskUsedSpace | DiskSize,
        DiskIoInfo = DiskTransfersPerSec | DiskWritesPerSec | DiskReadsPerSec,
        All = Cpu | Memory | Network | DiskSizeInfo | DiskIoInfo,
    }
}
