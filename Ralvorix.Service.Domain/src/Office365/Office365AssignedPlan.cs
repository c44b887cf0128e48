/*
 * Holds one service plan assignment in an organization. UserId is nullable, so a row need not name
 * a user.
 */
using System;

namespace Ralvorix.Service.Domain.Office365;

public class Office365AssignedPlan : IEntity
{
    public int Id { get; set; }
    public int OrganizationId { get; set; }
    public int? UserId { get; set; }
    public Guid ServicePlanId { get; set; }
    public string Service { get; set; }
    public string CapabilityStatus { get; set; }
    public DateTime AssignedTimeStamp { get; set; }
}
