/*
 * Records which sensor, by name and Guid, last scanned a device and when, linked by IomtDeviceId.
 */
using System;

namespace Ralvorix.Service.Domain.IoMT;

public class IomtScannedBy
{
    public int IomtScannedById { get; set; }
    public System.DateTime LastScan { get; set; }
    public string SensorName { get; set; }
    public Guid SensorId { get; set; }
    public int IomtDeviceId { get; set; }
}
