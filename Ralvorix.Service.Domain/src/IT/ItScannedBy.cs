/*
 * Records when a named sensor last scanned an asset, keyed by ItScannedById.
 */
using System;

namespace Ralvorix.Service.Domain.IT;

public class ItScannedBy
{
    public int ItScannedById { get; set; }
    public DateTime LastScan { get; set; }
    public string SensorName { get; set; }
    public Guid SensorId { get; set; }
    public int AssetId { get; set; }
}
