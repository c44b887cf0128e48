/*
 * Records one scan of a main module: port, protocol, scan target and sensor, each by name and id,
 * plus the last try and last scan times.
 */
using System;
using Ralvorix.Service.Domain.Enums.NetworkDiscovery.OT;

namespace Ralvorix.Service.Domain.OT;

public class OTScannedBy
{
    public Guid Id { get; set; }
    public int Port { get; set; }
    public DateTime LastTried { get; set; }
    public DateTime LastScan { get; set; }
    /// <summary>
    /// Starts as None until a protocol is set.
    /// </summary>
    public NetworkProtocol NetworkProtocol { get; set; } = NetworkProtocol.None;
    public string ProtocolName { get; set; }
    public Guid ProtocolId { get; set; }
    public string ScanTargetName { get; set; }
    public Guid ScanTargetId { get; set; }
    public string SensorName { get; set; }
    public Guid SensorId { get; set; }
    public Guid MainModuleId { get; set; }
}
