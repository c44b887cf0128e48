/*
 * Holds a license SKU of an organization with consumed and prepaid unit counts, status text, and
 * the users and service plans linked to it.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Office365;

public class Office365License : IEntity
{
    public int Id { get; set; }
    public int OrganizationId { get; set; }
    public Guid SkuId { get; set; }
    public int ConsumedUnits { get; set; }
    public int PrepaidUnitsEnabled { get; set; }
    public int PrepaidUnitsSuspended { get; set; }
    public int PrepaidUnitsWarning { get; set; }
    public string SkuPartNumber { get; set; }
    public string AppliesTo { get; set; }
    public string CapabilityStatus { get; set; }
    /// <summary>
    /// Both lists start empty in the constructor, so a new license can take users and plans without
    /// null checks; either setter can replace them later.
    /// </summary>
    public Office365License()
    {
        Users = new List<Office365User>();
        ServicePlans = new List<Office365ServicePlan>();
    }

    public List<Office365User> Users { get; set; }

    public List<Office365ServicePlan> ServicePlans { get; set; }
}
