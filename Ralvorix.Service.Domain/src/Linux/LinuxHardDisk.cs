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

        /// <summary>
        /// The device column of df, under the name the deduplication reads it by.
        /// </summary>
        public string Name => Filesystem;
        public string FileSystemType => Type;

        /// <summary>
        /// Size counts 1K blocks, as df -k and bdf report them; the byte counts of the -Pk parse may
        /// come in exponent form. Text that is not a number gives 0.
        /// </summary>
        public decimal SizeInBytes => decimal.TryParse(Size, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var blocks) ? blocks * 1024 : 0;

        /// <summary>
        /// Set for a disk that a local-only listing reported.
        /// </summary>
        public bool IsLocal { get; set; }
        public Asset Asset { get; set; }
    }
}
