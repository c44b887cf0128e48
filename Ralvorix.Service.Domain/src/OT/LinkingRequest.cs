/*
 * Carries a hub id, a machine name and a total asset count together.
 */
using System;

namespace Ralvorix.Service.Domain.OT;

public class LinkingRequest
{
    public Guid HubId { get; set; }

    public string MachineName { get; set; }

    public int TotalAssets { get; set; }
}
