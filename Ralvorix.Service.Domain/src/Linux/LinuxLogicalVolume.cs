/*
 * Logical volume row that belongs to a volume group through VolumeGroupId and VolumeGroup.
 * VolumeGroupName is NotMapped, so it is not stored. Size is nullable but starts at 0, not null,
 * until it is set.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxLogicalVolume : IEntity
    {
        public LinuxLogicalVolume()
        {
        }
        public int Id { get; set; }
        public int VolumeGroupId { get; set; }
        [NotMapped]
        public string VolumeGroupName { get; set; }
        public string Name { get; set; }
        public string Uuid { get; set; }
        public string DeviceMapperPath { get; set; }
        public string BlockDevice { get; set; }
        public long? Size { get; set; } = 0;
        public DateTime? CreationTime { get; set; }
        public DateTime LastChanged { get; set; }
        public LinuxVolumeGroup VolumeGroup { get; set; }
    }
}
