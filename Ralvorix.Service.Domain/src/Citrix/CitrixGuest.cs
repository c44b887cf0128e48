using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Citrix
{
    /// <summary>
    /// A virtual machine on a Citrix host.
    /// </summary>
    public class CitrixGuest
    {
        public CitrixGuest()
        {
        }
        public int GuestId { get; set; }
        /// <summary>
        /// Both are nullable, so a guest can exist without a known host or appliance.
        /// </summary>
        public int? HostId { get; set; }
        public int AssetId { get; set; }
        public int? ApplianceId { get; set; }

        public Asset Asset { get; set; }

        /// <summary>
        /// Set for guests that only the LsAgent side reports.
        /// </summary>
        public bool IsLsAgentExclusive { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string State { get; set; }
        public DateTime? LastUpdated { get; set; }

        /// <summary>
        /// The numeric and boolean fields default to 0 or false, not null. A new guest therefore
        /// reads as zero until a scan sets the values, and null only appears when something assigns
        /// it.
        /// </summary>
        public long? Memory { get; set; } = 0;
        public long? CpuCount { get; set; } = 0;
        public bool? Live { get; set; } = false;

        /// <summary>
        /// Contributes towards the machine's temporary memory overhead
        /// </summary>
        public double? HvmShadowMultiplier { get; set; } = 0;

        /// <summary>
        /// If true, plan to restart the VM on assumed failure of the host it is running on
        /// If false, stop the VM on assumed failure of the host it is running on
        /// </summary>
        public bool? HaAlwaysRun { get; set; } = false;

        public string HvmBootPolicy { get; set; }
        public string PciBus { get; set; }

        /// <summary>
        /// The hardware platform version the VM can run on.
        /// </summary>
        public long? HardwarePlatformVersion { get; set; } = 0;

        public string PvArguments { get; set; }
        public string PvBootloader { get; set; }
        public string PvBootloaderArguments { get; set; }
        public string PvKernel { get; set; }
        public string PvLegacyArguments { get; set; }
        public string PvRamdisk { get; set; }

        /// <summary>
        /// If set to 0, VM allocation is strictly bounded by memory-static-max.
        /// If set to any other value, the VM is configured to use dynamic memory allocation and this OtherConfig key is the maximum dynamically-allocatable memory in bytes
        /// </summary>
        public long? MemoryDynamicMax { get; set; } = 0;

        /// <summary>
        /// If set to 0, VM allocation is strictly bounded by memory-static-min.
        /// If set to any other value, the VM is configured to use dynamic memory allocation and this OtherConfig key is the minimum dynamically-allocatable memory in bytes
        /// </summary>
        public long? MemoryDynamicMin { get; set; } = 0;

        /// <summary>
        /// Virtualization memory overhead
        /// </summary>
        public long? MemoryOverhead { get; set; } = 0;

        /// <summary>
        /// Static maximum memory
        /// </summary>
        public long? MemoryStaticMax { get; set; } = 0;

        /// <summary>
        /// Static minimum memory
        /// </summary>
        public long? MemoryStaticMin { get; set; } = 0;

        /// <summary>
        /// Memory target
        /// </summary>
        public long? MemoryTarget { get; set; } = 0;

        /// <summary>
        /// Addition to OtherConfig to specify the order in which virtual machines in a vApp are started
        /// </summary>
        public long? Order { get; set; } = 0;

        /// <summary>
        /// The delay to wait before proceeding to the next order in the shutdown sequence (seconds)
        /// </summary>
        public long? ShutdownDelay { get; set; } = 0;

        /// <summary>
        /// The delay to wait before proceeding to the next order in the startup sequence (seconds)
        /// </summary>
        public long? StartDelay { get; set; } = 0;

        public long? UserVersion { get; set; } = 0;

        /// <summary>
        /// The number of times this VM has been recovered
        /// </summary>
        public long? Version { get; set; } = 0;

        public string ActionsAfterCrash { get; set; }
        public string ActionsAfterReboot { get; set; }
        public string ActionsAfterShutdown { get; set; }
        public string HaRestartPriority { get; set; }
        public string LastBootedRecord { get; set; }
        public string PowerState { get; set; }
        public string Tags { get; set; }

        public DateTime? InstallTime { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? LastChanged { get; set; }

        /// <summary>
        /// These text identifiers link the guest to scan data before the integer keys are assigned.
        /// </summary>
        public string             HostUuid                { get; set; }
        /// <summary>
        /// Interface uuids as a bare array; VirtualInterfaces holds the resolved objects.
        /// </summary>
        public string[]           VirtualInterfaceUuids   { get; set; }
        public string             GuestUuid               { get; set; }
        public List<CitrixVirtualInterface> VirtualInterfaces { get; set; }
        public List<CitrixGuestExtraInfo>   ExtraInfos        { get; set; }
        public List<CitrixVirtualBlockDevice> VirtualBlockDevices { get; set; }
    }

    /// <summary>
    /// A key/value pair for a guest. Key defaults to an empty string, so it is never null on a new
    /// instance.
    /// </summary>
    public class CitrixGuestExtraInfo
    {
        public CitrixGuestExtraInfo()
        {
        }
        public int InfoId { get; set; }
        public int GuestId { get; set; }
        public int InfoTypeId { get; set; }
        public string Key { get; set; } = string.Empty;
        public string   Value {  get; set; }

        
    }


}
