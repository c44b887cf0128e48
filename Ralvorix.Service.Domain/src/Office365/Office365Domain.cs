/*
 * Holds one domain of an organization with its authentication type, supported services, state,
 * availability text and flags. Each flag is nullable, so null stays distinct from false.
 */
namespace Ralvorix.Service.Domain.Office365;

public class Office365Domain : IEntity
{
    public int Id { get; set; }
    public int OrganizationId { get; set; }
    public string DomainName { get; set; }
    public string AuthenticationType { get; set; }
    public bool? IsAdminManaged { get; set; }
    public bool? IsDefault { get; set; }
    public bool? IsInitial { get; set; }
    public bool? IsRoot { get; set; }
    public bool? IsVerified { get; set; }
    public string SupportedServices { get; set; }
    public string State { get; set; }
    public string AvailabilityStatus { get; set; }
}
