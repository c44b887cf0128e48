/*
 * Stores one text reason, linked to a CloudPrerequisitesCheck by its id, together with an integer
 * prerequisite type code.
 */
namespace Ralvorix.Service.Domain.Lec;

public class CloudPrerequisitesReason
{
    public int ReasonId { get; set; }
    public int CloudPrerequisitesCheckId { get; set; }
    public int PrerequisiteType { get; set; }
    public string Reason { get; set; }
    public virtual CloudPrerequisitesCheck CloudPrerequisitesCheck { get; set; }
}
