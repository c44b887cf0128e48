/*
 * Adds an OrganizationId to the inherited ActiveSyncDevice data.
 */
namespace Ralvorix.Service.Domain.Office365;

public class Office365ActiveSyncDevice :
    ActiveSyncDevice
{
    public int OrganizationId { get; set; }
}
