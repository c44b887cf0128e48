/*
 * Gives derived readers a common shape for parsed SMBIOS data: single sections for BIOS, system,
 * boot status, baseboard and memory controller, and lists for processors and memory.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.Service.Domain.Linux
{
    public abstract class LinuxSMBiosInfo
    {
        /// <summary>
        /// split starts unset. SolarisSplit and DmiSplit are the two separator strings this class
        /// offers.
        /// </summary>
        public string split;
        public static readonly string SolarisSplit = "\n==========\n";
        public static readonly string DmiSplit = "\n\n";

        public SMBiosItem BiosBiosInfo;

        public SMBiosItem SystemInfo;

        public SMBiosItem BootStatus;

        public SMBiosItem BaseBoardInfo;

        public SMBiosItem Enclosure = new SMBiosItem();
        public List<SMBiosItem> ProcessorInfo = new List<SMBiosItem>();

        public SMBiosItem MemoryControllerInfo;
        public List<SMBiosItem> MemoryModuleInfo = new List<SMBiosItem>();
        public List<SMBiosItem> MemoryDeviceInfo = new List<SMBiosItem>();

        /// <summary>
        /// Each derived class must supply these three factories. Enclosure and the three lists
        /// start non-null, while the other single-item fields start null.
        /// </summary>
        public abstract SMBiosItem newProcessorInfo();
        public abstract SMBiosItem newMemoryModuleInfo();
        public abstract SMBiosItem newMemoryDeviceInfo();
    }
}
