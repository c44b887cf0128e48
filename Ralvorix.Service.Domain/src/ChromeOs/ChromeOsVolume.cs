/*
 * One storage volume of a ChromeOs device, joined by ChromeOsId. The free and total sizes are
 * nullable, so missing values stay null rather than zero.
 */
using System;

namespace Ralvorix.Service.Domain.ChromeOs
{
    public class ChromeOsVolume : IEntity
    {
        public ChromeOsVolume()
        {
        }

        public int Id { get; set; }
        public int ChromeOsId { get; set; }
        public string VolumeId { get; set; }
        public long? StorageFree { get; set; }
        public long? StorageTotal { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
