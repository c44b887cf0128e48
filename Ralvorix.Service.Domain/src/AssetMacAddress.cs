/*
 * Records one MAC address of an asset, the scan types that last found it as a bitmask, and its
 * change time.
 */
using System;
using Ralvorix.Service.Domain.Enums;

namespace Ralvorix.Service.Domain;

public class AssetMacAddress
{
    public long MacID { get; set; }
    public int AssetID { get; set; }
    public ScannedBy FoundByLastScanTypeBitmask { get; set; }
    public string? Mac { get; set; }

    public DateTime LastChanged { get; set; }
    public bool? IsSvi { get; set; }
}
