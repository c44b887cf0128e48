/*
 * Stores the raw content bytes of one scan of an asset, with the scan date.
 */
using System;

namespace Ralvorix.Service.Domain;

public class AssetScan
{
    public Guid AssetId { get; set; }
    public Guid AssetDataId { get; set; }
    public byte[] Content { get; set; }
    public DateTime ScanDate { get; set; }
}
