/*
 * Stores the TPM details reported for one ChromeOs device, joined by ChromeOsId. Every descriptive
 * field, including the manufacturer code and spec level, is kept as plain text and not parsed.
 */
using System;

namespace Ralvorix.Service.Domain.ChromeOs
{
    public class ChromeOsTpm : IEntity
    {
        public ChromeOsTpm()
        {
        }

        public int Id { get; set; }
        public int ChromeOsId { get; set; }
        public string Family { get; set; }
        public string FirmwareVersion { get; set; }
        public string ManufacturerCode { get; set; }
        public string SpecLevel { get; set; }
        public string ModelNumber { get; set; }
        public string VendorSpecific { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
