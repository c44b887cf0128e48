using System;

namespace Ralvorix.Service.Domain.Linux
{
    /// <summary>
    /// One mounted filesystem row; sizes and percentage stay strings as read, so any units or "%"
    /// remain in the text.
    /// </summary>
    public class LinuxHardDisk : IEntity
    {
        public LinuxHardDisk()
        {
        }
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Filesystem { get; set; }
        public string Type { get; set; }
        public string Size { get; set; }
        public string Used { get; set; }
        public string Available { get; set; }
        public string Percentage { get; set; }
        public string MountedOn { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
