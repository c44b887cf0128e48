/*
 * Attaches a SystemCredential to one IP address, held as a string, with a priority and a cloud
 * scope; CloudId starts as an empty string.
 */
using Ralvorix.Service.Domain.Interfaces;
namespace Ralvorix.Service.Domain.ScanningTargetCredentials
{
    public class UniqueIPCredential : IHasCredId, IEntity
    {
        public string IpAddress { get; set; }
        public int CredId { get; set; }
        public int Priority { get; set; }
        public int Id { get; set; }
        public string CloudId { get; set; } = string.Empty;
        public SystemCredential Credential { get; set; }
    }
}
