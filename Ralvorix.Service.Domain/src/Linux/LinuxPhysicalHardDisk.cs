/*
 * Holds one physical disk of an asset, as seen at block-device level.
 */
using System;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxPhysicalHardDisk : IEntity
    {
        public LinuxPhysicalHardDisk()
        {
        }

        public int Id { get; set; }

        public int AssetId { get; set; }

        public string Name { get; set; }

        public string State { get; set; }
        /// <summary>
        /// Size and Hotplug are nullable but start at 0 and false, so a new record reads as
        /// zero-sized and not hot-pluggable rather than null until a caller sets otherwise.
        /// </summary>
        public Nullable<long> Size { get; set; } = 0;

        public Nullable<bool> Hotplug { get; set; } = false;

        public string Hctl { get; set; }

        public string MajMin { get; set; }

        public string Model { get; set; }

        public string Serial { get; set; }

        public string Vendor { get; set; }

        public string Rev { get; set; }

        public System.DateTime LastChanged { get; set; }

        public Asset Asset { get; set; }
    }
}
