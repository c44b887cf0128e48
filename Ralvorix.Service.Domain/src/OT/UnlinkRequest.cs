/*
 * Carries only a hub id for an unlink request.
 */
using System;

namespace Ralvorix.Service.Domain.OT;

public class UnlinkRequest
{
    public Guid HubId { get; set; }
}
