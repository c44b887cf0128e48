/*
 * One serialisable scanning queue entry: an optional id, target, scan server, optional priority
 * flag, scan type and IP address.
 */
using Ralvorix.Service.Domain.Lec.Enums;

namespace Ralvorix.Service.Domain.Lec;

[Serializable]
public class ScanningQueueRecord : LecObject
{
    public long? Id { get; set; }
    public string Target { get; set; }
    public string ScanServer { get; set; }
    public bool? Priority { get; set; }
    public ScanProgressType ScanType { get; set; }
    public string IpAddress { get; set; }
}
