/*
 * One scan record of an asset: asset and scan ids, file size as a double, date and raw bytes.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class AssetScanData
    {
        public Guid AssetId { get; set; }

        public Guid AssetScanId { get; set; }

        public double FileSize { get; set; }

        public DateTime Date { get; set; }

        public byte[] Scan { get; set; }
    }
}
