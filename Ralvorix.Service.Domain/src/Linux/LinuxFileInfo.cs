/*
 * Result for one file path on an asset: Found tells whether the file existed, and LastModified,
 * LastAccessed and Size are nullable for when no value is set. Size is an int?, so its largest
 * value is 2,147,483,647.
 */
using System;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxFileInfo : IEntity
    {
        public LinuxFileInfo()
        {
        }
        public string Owner { get; set; }
        public string FilePath { get; set; }
        public bool Found { get; set; }
        public string Type { get; set; }
        public DateTime? LastModified { get; set; }
        public DateTime? LastAccessed { get; set; }
        public int? Size { get; set; }
        public int AssetId { get; set; }
        public DateTime LastChanged { get; set; }
        public int Id { get; set; }
        public Asset Asset { get; set; }
    }
}
