/*
 * Row for an asset's BIOS, with sizes and address kept as text. ReleaseDate holds the date as
 * text, while ReleaseDateUtc is a nullable DateTime; nothing in this class derives one from the
 * other.
 */
using System;

namespace Ralvorix.Service.Domain.Linux
{
    public  class LinuxBios : IEntity
    {
        public LinuxBios()
        {

        }
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Version { get; set; }
        public string ReleaseDate { get; set; }
        public string Address { get; set; }
        public string Vendor { get; set; }
        public string RuntimeSize { get; set; }
        public string RomSize { get; set; }
        public DateTime? ReleaseDateUtc { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
