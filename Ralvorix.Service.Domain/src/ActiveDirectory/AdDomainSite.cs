/*
 * Holds one site name under an AD domain scanning target, linked by AdDomainId and the AdDomain
 * object.
 */
using Ralvorix.Service.Domain.ScanningTargets;

namespace Ralvorix.Service.Domain.ActiveDirectory
{
    public class AdDomainSite : IEntity
    {
        public int Id { get; set; }
        public int AdDomainId { get; set; }
        public string SiteName { get; set; }
        public AdDomainScanningTarget AdDomain { get; set; }
    }
}
