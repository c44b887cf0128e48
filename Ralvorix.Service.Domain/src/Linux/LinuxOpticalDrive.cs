/*
 * Holds one optical drive record for an asset (vendor, product, device path, bus, bus type and
 * mount point), linked to its owning Asset through AssetId and the Asset reference.
 */
using System;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxOpticalDrive : IEntity
    {
        public LinuxOpticalDrive()
        {
        }

        public int Id { get; set; }

        public int AssetId { get; set; }

        public string Vendor { get; set; }

        public string Path { get; set; }

        public string Product { get; set; }

        public string Bus { get; set; }

        public string BusType { get; set; }

        public string Mount { get; set; }

        public System.DateTime LastChanged { get; set; }

        public Asset Asset { get; set; }
    }
}
