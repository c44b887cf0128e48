/*
 * Holds one organizational unit string under an AD domain scanning target, linked by AdDomainId.
 */
using Ralvorix.Service.Domain.ScanningTargets;

namespace Ralvorix.Service.Domain.ActiveDirectory
{
    public class AdDomainOu : IEntity
    {
        public int Id { get; set; }
        public int AdDomainId { get; set; }
        public string Ou { get; set; }
        public AdDomainScanningTarget AdDomain { get; set; }
    }
}
