/*
 * Holds one datastore's name, URL and capacity figures, with the asset and datastore it belongs
 * to.
 */
namespace Ralvorix.Service.Domain.vCenter
{
    public class VmwareDisk
    {
        public VmwareDisk()
        {
        }

        /// <summary>
        /// Copies only name, URL and space values; Id, AssetId and DatastoreId keep their defaults
        /// of 0 or null.
        /// </summary>
        public VmwareDisk(VmwareDisk vmwareDisk)
        {
            Name = vmwareDisk.Name;
            Url = vmwareDisk.Url;
            TotalSpace = vmwareDisk.TotalSpace;
            FreeSpace = vmwareDisk.FreeSpace;
        }

        public long Id { get; set; }

        public int? AssetId { get; set; }

        public int DatastoreId { get; set; }

        public string Name { get; set; }

        public string Url { get; set; }

        /// <summary>
        /// Starts at 0, not null.
        /// </summary>
        public long? TotalSpace { get; set; } = 0;

        public long? FreeSpace { get; set; } = 0;
    }
}
