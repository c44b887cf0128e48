/*
 * Holds a contact's mail and display name for one organization.
 */
namespace Ralvorix.Service.Domain.Office365;

public class Office365Contact : IEntity
{
    public int Id { get; set; }
    public int OrganizationId { get; set; }
    public string Mail { get; set; }
    public string DisplayName { get; set; }
}
