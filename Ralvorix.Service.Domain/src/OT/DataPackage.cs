/*
 * Pairs one hub id with one encrypted packet.
 */
using System;

namespace Ralvorix.Service.Domain.OT;

public class DataPackage
{
    public Guid HubId { get; set; }

    public EncryptedPacket EncryptedPacket { get; set; }
}
