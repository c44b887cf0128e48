/*
 * Holds one LVM physical volume. It has no AssetId of its own and belongs to an asset only through
 * its LinuxVolumeGroup.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxPhysicalVolume : IEntity
    {
        public LinuxPhysicalVolume()
        {
        }

        public int Id { get; set; }
        public int VolumeGroupId { get; set; }
        /// <summary>
        /// [NotMapped] keeps VolumeGroupName out of the database mapping; the stored link to the
        /// group is VolumeGroupId.
        /// </summary>
        [NotMapped]
        public string VolumeGroupName { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Size, Free and Used start at 0 rather than null.
        /// </summary>
        public System.Nullable<long> Size { get; set; } = 0;
        public System.Nullable<long> Free { get; set; } = 0;
        public System.Nullable<long> Used { get; set; } = 0;
        public string Uuid { get; set; }
        public string InUse { get; set; }
        public System.DateTime LastChanged { get; set; }
        public LinuxVolumeGroup VolumeGroup { get; set; }
    }
}
