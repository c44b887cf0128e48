/*
 * Holds one sound card of an asset. It shares the card fields of LinuxPciCard through
 * ILinuxPciCard and adds Parent.
 */
using System;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxSoundCard : IEntity, ILinuxPciCard
    {
        public LinuxSoundCard()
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

        /// <summary>
        /// Parent is free text.
        /// </summary>
        public string Parent { get; set; }

        public System.DateTime LastChanged { get; set; }

        public Asset Asset { get; set; }
    }
}
