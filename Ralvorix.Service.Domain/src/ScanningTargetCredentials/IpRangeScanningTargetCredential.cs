/*
 * Ties an IpRangeScanningTarget to a SystemCredential with a priority and a cloud scope. It has
 * the same shape as ScanningTargetCredential but does not derive from it, and it uses a long Id
 * without implementing IEntity.
 */
using Ralvorix.Service.Domain.ScanningTargets;

namespace Ralvorix.Service.Domain.ScanningTargetCredentials;

public class IpRangeScanningTargetCredential : ICloud, IHasCredId
{
    public int ScanningTargetId { get; set; }

    public int CredId { get; set; }
    public int Priority { get; set; }
    public long Id { get; set; }
    public string CloudId { get; set; } = string.Empty;

    public IpRangeScanningTarget? IpRangeScanningTarget { get; set; }
    public SystemCredential IpRangeScanningCredential { get; set; }
}
