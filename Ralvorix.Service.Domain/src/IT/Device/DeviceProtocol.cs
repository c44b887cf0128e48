/*
 * Pairs a device's Guid with one integer protocol identifier.
 */
using System;

namespace Ralvorix.Service.Domain.IT.Device;

public class DeviceProtocol
{
    public Guid DeviceId { get; set; }
    public int ProtocolId { get; set; }
}
