/*
 * A serialisable message carrying scanning queue records and optional totals for the Windows and
 * IP queues.
 */
using Ralvorix.Service.Domain.Lec.Enums;

namespace Ralvorix.Service.Domain.Lec;

[Serializable]
public class ScanningQueueMessage : LecObject
{
    /// <summary>
    /// Get-only and fixed, so every instance reports ScanningQueueStatus.
    /// </summary>
    public OnPremToLecMessageAction Action { get; } = OnPremToLecMessageAction.ScanningQueueStatus;
    public List<ScanningQueueRecord> Data { get; set; } = new List<ScanningQueueRecord>();
    public int? TotalInWindowsQueue { get; set; }
    public int? TotalInIpQueue { get; set; }
}
