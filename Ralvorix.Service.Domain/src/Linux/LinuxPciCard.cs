/*
 * Describes one PCI card of an asset. It implements ILinuxPciCard, as LinuxSoundCard also does, so
 * both card kinds share the same DeviceId, type, name, manufacturer and subsystem fields, and only
 * this class adds the device listing columns.
 */
using System;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxPciCard : IEntity, ILinuxPciCard
    {
        public LinuxPciCard()
        {
        }

        public int Id { get; set; }

        public int AssetId { get; set; }

        /// <summary>
        /// DeviceId is held as text, not as a number.
        /// </summary>
        public string DeviceId { get; set; }

        public string Type { get; set; }

        public string Name { get; set; }

        public string Manufacturer { get; set; }

        public string SubsystemName { get; set; }

        public string SubsystemManufacturer { get; set; }

        public System.DateTime LastChanged { get; set; }

        /// <summary>
        /// The bus, device and description columns of a device listing (lsdev).
        /// </summary>
        public string Bus { get; set; }
        public string Device { get; set; }
        public string Description { get; set; }

        public Asset Asset { get; set; }
    }
}
