/*
 * Holds one processor entry of an asset, keeping every value, including voltage and speeds, as
 * text.
 */
using System;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxProcessor : IEntity
    {
        public LinuxProcessor()
        {
        }

        public int Id { get; set; }

        public int AssetId { get; set; }

        public string Socket { get; set; }

        public string Type { get; set; }

        public string Family { get; set; }

        public string Manufacturer { get; set; }

        /// <summary>
        /// ID is a text identifier separate from the key Id; C# is case-sensitive, so both
        /// properties can exist side by side.
        /// </summary>
        public string ID { get; set; }

        public string Version { get; set; }

        public string Voltage { get; set; }

        public string ExternalClock { get; set; }

        public string MaxSpeed { get; set; }

        public string CurrentSpeed { get; set; }

        public string Status { get; set; }

        public string SerialNumber { get; set; }

        public System.DateTime LastChanged { get; set; }

        public Asset Asset { get; set; }
    }
}
