/*
 * Holds a sensor tied to a hub link by id. Status starts as the text Disconnected.
 */
using System;
using System.Security;

namespace Ralvorix.Service.Domain.OT;

public class Sensor
{
    public string Status { get; set; } = "Disconnected";

    public Guid Id { get; set; }

    public int OTHubLinkId { get; set; }

    public string Name { get; set; }

    public string Domain { get; set; }
}
