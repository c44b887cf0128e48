/*
 * Carries only the hub id for a link status query.
 */
using System;

namespace Ralvorix.Service.Domain.OT;

public class LinkStatusRequest
{
    public Guid HubId { get; set; }
}
