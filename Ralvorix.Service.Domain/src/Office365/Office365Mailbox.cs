/*
 * Holds a mailbox of an organization: display name, primary email, the other addresses as text,
 * alias, recipient type details, user principal name and Identity.
 */
namespace Ralvorix.Service.Domain.Office365;

public class Office365Mailbox : IEntity
{
    public int Id { get; set; }
    public int OrganizationId { get; set; }
    public string DisplayName { get; set; }
    public string PrimaryEmail { get; set; }
    public string EmailAddresses { get; set; }
    public string Alias { get; set; }
    public string RecipientType { get; set; }
    public string RecipientTypeDetails { get; set; }
    public string UserPrincipalName { get; set; }

    public string Identity { get; set; }
}
