/*
 * Holds the system-level record of an asset: DMI-style identity (manufacturer, model, serial,
 * UUID, SKU, wakeup and boot status) and kernel fields named after what uname reports. Unlike most
 * entities here, it does not implement IEntity.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxSystem
    {
        public LinuxSystem()
        {
        }

        public int Id { get; set; }

        public int AssetId { get; set; }

        public string Manufacturer { get; set; }

        public string Model { get; set; }

        public string Version { get; set; }

        public string Serial { get; set; }

        public string Uuid { get; set; }

        public string WakeupTime { get; set; }

        public string BootStatus { get; set; }

        /// <summary>
        /// These fields match uname's outputs: node name, kernel name, release and version,
        /// machine, processor, hardware platform and operating system.
        /// </summary>
        public string NetworkNodeHostname { get; set; }

        public string KernelName { get; set; }

        public string KernelRelease { get; set; }

        public string KernelVersion { get; set; }

        public string MachineHardwareName { get; set; }

        public string ProcessorType { get; set; }

        public string HardwarePlatform { get; set; }

        public string OperatingSystem { get; set; }

        public string OsRelease { get; set; }

        public string SystemSku { get; set; }

        /// <summary>
        /// TotalMemory, CpuCount, CpuName and Firmware are left out of the database mapping, so
        /// they live only on the in-memory object.
        /// </summary>
        [NotMapped]
        public string TotalMemory { get; set; }
        [NotMapped]
        public int CpuCount { get; set; }
        [NotMapped]
        public string CpuName { get; set; }
        [NotMapped]
        public string Firmware { get; set; }

        public System.DateTime LastChanged { get; set; }

        public Asset Asset { get; set; }
    }
}
