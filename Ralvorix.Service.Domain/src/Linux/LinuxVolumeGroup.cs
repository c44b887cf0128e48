/*
 * Holds one LVM volume group of an asset, owning its logical and physical volumes.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxVolumeGroup : IEntity
    {
        public LinuxVolumeGroup()
        {
        }

        public int Id { get; set; }

        public int AssetId { get; set; }

        public string Name { get; set; }

        public string Uuid { get; set; }

        public string Access { get; set; }

        public string Status { get; set; }
        public string Format { get; set; }

        public System.DateTime LastChanged { get; set; }

        /// <summary>
        /// Size and Free start at 0, not null.
        /// </summary>
        public Nullable<long> Size { get; set; } = 0;

        public Nullable<long> Free { get; set; } = 0;

        /// <summary>
        /// Both child lists start empty, so callers can add to them directly. LinuxPhysicalVolume
        /// refers back through VolumeGroupId and VolumeGroup.
        /// </summary>
        public List<LinuxLogicalVolume> LogicalVolumes { get; set; } = new List<LinuxLogicalVolume>();
        public List<LinuxPhysicalVolume> PhysicalVolumes { get; set; } = new List<LinuxPhysicalVolume>();

        public Asset Asset { get; set; }
    }
}
