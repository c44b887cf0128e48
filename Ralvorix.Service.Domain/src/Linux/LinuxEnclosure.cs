/*
 * Row for an asset's enclosure. It has no explicit constructor, so the default one applies;
 * ChassisTypes, SecurityStatus and LockPresent are nullable, so null stands for a value never set.
 */
using System;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxEnclosure : IEntity
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public decimal? ChassisTypes { get; set; }
        public bool? LockPresent { get; set; }
        public string Manufacturer { get; set; }
        public decimal? SecurityStatus { get; set; }
        public string Serial { get; set; }
        public string SmBiosAssetTag { get; set; }
        public string Version { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
