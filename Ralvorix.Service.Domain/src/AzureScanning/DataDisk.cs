/*
 * Links a virtual machine to an attached disk, with per-attachment settings such as LUN, caching
 * and the encryption and write-accelerator flags. The disk's own details live in Disk.
 */
namespace Ralvorix.Service.Domain.AzureScanning
{
    public class DataDisk
    {
        public DataDisk()
        {
        }

        public int Id { get; set; }
        public int AzureVirtualMachineId { get; set; }

        public int? DiskId { get; set; }
        public string DiskType { get; set; }

        public int? Lun { get; set; }
        public string VhdUri { get; set; }
        public string ImageUri { get; set; }
        public string CachingType { get; set; }
        public bool IsWriteAcceleratorEnabled { get; set; }
        public bool IsDiskEncryptionEnabled { get; set; }

        public Disk Disk { get; set; }

        /// <summary>
        /// Falls back to object's type-name string when Disk or its Name is null.
        /// </summary>
        public override string ToString()
        {
            return Disk?.Name ?? base.ToString();
        }
    }
}
