/*
 * Row for one asset's baseboard: identity fields as text, keyed by Id and tied to its asset
 * through AssetId and the Asset reference, with LastChanged as a timestamp.
 */
using System;

namespace Ralvorix.Service.Domain.Linux
{
    public  class LinuxBaseboard : IEntity
    {
        public LinuxBaseboard()
        {
        }
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string ProductName { get; set; }
        public string Manufacturer { get; set; }
        public string Version { get; set; }
        public string SerialNumber { get; set; }
        public string LocationInChassis { get; set; }
        public string Type { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
