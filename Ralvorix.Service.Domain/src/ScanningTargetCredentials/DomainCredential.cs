/*
 * Ties a stored SystemCredential to a domain or workgroup, given by name, with a priority and a
 * cloud scope.
 */
namespace Ralvorix.Service.Domain.ScanningTargetCredentials
{
    public class DomainCredential : IHasCredId
    {
        public string? DomainName { get; set; }
        public int CredId { get; set; }
        /// <summary>
        /// The type is nullable, but a new instance starts at 0 rather than null.
        /// </summary>
        public int? Priority { get; set; } = 0;

        public long Id { get; set; }

        public string CloudId { get; set; } = string.Empty;

        public bool IsWorkgroup { get; set; }

        public SystemCredential? Credential { get; set; }
    }
}
