/*
 * Row for one memory device of an asset, of the kind LinuxAsset keeps in its MemoryDevices list.
 * Widths, size, speed and locators are strings, so units stay inside the text. The property named
 * Set is allowed because set is only a contextual keyword in C#.
 */
using System;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxMemoryDevice : IEntity
    {
        public LinuxMemoryDevice()
        {
        }
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string TotalWidth { get; set; }
        public string DataWidth { get; set; }
        public string Size { get; set; }
        public string FormFactor { get; set; }
        public string Set { get; set; }
        public string Locator { get; set; }
        public string BankLocator { get; set; }
        public string Type { get; set; }
        public string TypeDetail { get; set; }
        public string Speed { get; set; }
        public string Manufacturer { get; set; }
        public string SerialNumber { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
