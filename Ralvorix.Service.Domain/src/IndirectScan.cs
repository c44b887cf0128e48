/*
 * Records a ScannedBy source and a LastChanged time for one Asset, which is linked by both AssetId
 * and the Asset navigation property.
 */
using Ralvorix.Service.Domain.Enums;
using System;

namespace Ralvorix.Service.Domain
{
    public class IndirectScan
    {
        public int IndirectScanId { get; set; }
        public int AssetId { get; set; }
        public ScannedBy ScannedById { get; set; }
        public DateTime LastChanged { get; set; }

        public Asset Asset { get; set; }
    }
}
