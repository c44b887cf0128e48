/*
 * Records the link between a hub and a named server: request and approval dates, approval status,
 * approver, last sync time and asset count.
 */
using System;
using Ralvorix.Service.Domain.Enums.NetworkDiscovery;

namespace Ralvorix.Service.Domain.OT;

public class HubLink:IEntity
{
    public int Id { get; set; }
    public string HubName { get; set; }
    public Guid HubId { get; set; }
    public string ServerName { get; set; }
    /// <summary>
    /// Both dates stay null until a request or an approval date is stored.
    /// </summary>
    public DateTime? LinkRequestDate { get; set; }
    public DateTime? LinkApprovalDate { get; set; }
    public LinkStatus ApprovalStatus { get; set; }
    public string Approver { get; set; }
    public DateTime? LastSynced { get; set; }
    public int TotalOTAssets { get; set; }
    public string SecurityOptions { get; set; }
}
