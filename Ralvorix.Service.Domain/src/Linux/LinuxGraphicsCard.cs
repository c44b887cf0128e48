/*
 * Row for one graphics card of an asset that implements ILinuxPciCard. Device ID, type, names and
 * subsystem names are text, stored with LastChanged and the owning Asset.
 */
namespace Ralvorix.Service.Domain.Linux
{
    using System;
    public class LinuxGraphicsCard : IEntity, ILinuxPciCard
    {
        public LinuxGraphicsCard()
        {

        }

        public int Id { get; set; }
        public int AssetId { get; set; }
        public string DeviceId { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string Manufacturer { get; set; }
        public string SubsystemName { get; set; }
        public string SubsystemManufacturer { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
