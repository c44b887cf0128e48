using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Domain.AzureScanning
{
    /// <summary>
    /// Scanned virtual machine linked to an asset and resource group, with its disks, extensions
    /// and network interfaces.
    /// </summary>
    public class AzureVirtualMachine : AzureBaseType, IHasResourceGroup
    {
        public AzureVirtualMachine()
        {
            DataDisks = new List<DataDisk>();
            Extensions = new List<VirtualMachineExtension>();
            NetworkInterfaces = new List<NetworkInterface>();
        }

        /// <inheritdoc />
        public int ResourceGroupId { get; set; }

        public int AssetId { get; set; }
        public Asset Asset { get; set; }

        /// <summary>
        ///     Gets or sets the URI of boot diagnostics storage.
        /// </summary>
        public string BootDiagnosticsStorageUri { get; set; }

        /// <summary>
        ///     Gets a value indicating whether boot diagnostics is enabled for this Azure Virtual Machine.
        /// </summary>
        public bool IsBootDiagnosticsEnabled { get; set; }

        /// <summary>
        ///     Gets a value indicating whether managed disk is enabled for this Azure Virtual Machine.
        /// </summary>
        public bool IsManagedDiskEnabled { get; set; }

        /// <summary>
        ///     Gets a value indicating whether the Azure managed service identity is configured for this machine.
        /// </summary>
        public bool IsManagedServiceIdentityEnabled { get; set; }

        /// <summary>
        ///     Gets the license type.
        /// </summary>
        public string LicenseType { get; set; }

        /// <summary>
        ///     Gets the power state of this virtual machine.
        /// </summary>
        public string PowerState { get; set; }

        /// <summary>
        ///     Gets the virtual machine size type of this virtual machine, i.e. Standard_D3_v2.
        /// </summary>
        public string Size { get; set; }

        /// <summary>
        ///     Gets the data disks.
        /// </summary>
        public List<DataDisk> DataDisks { get; set; }

        /// <summary>
        ///     Gets the disk image offer.
        /// </summary>
        public string DiskImageOffer { get; set; }

        /// <summary>
        ///     Gets the disk image publisher.
        /// </summary>
        public string DiskImagePublisher { get; set; }

        /// <summary>
        ///     Gets the disk image sku.
        /// </summary>
        public string DiskImageSku { get; set; }

        /// <summary>
        ///     Gets the disk image version.
        /// </summary>
        public string DiskImageVersion { get; set; }

        /// <summary>
        ///     Gets or sets the managed service identity type.
        /// </summary>
        public string ManagedServiceIdentityType { get; set; }

        /// <summary>
        ///     Gets the network interfaces.
        /// </summary>
        public List<NetworkInterface> NetworkInterfaces { get; set; }

        /// <summary>
        ///     Gets the operating system on this virtual machine.
        /// </summary>
        public string OsName { get; set; }

        /// <summary>
        ///     Gets the operating system version on this virtual machine.
        /// </summary>
        public string OsVersion { get; set; }

        /// <summary>
        ///     Gets the virtual machine extension resources.
        /// </summary>
        public List<VirtualMachineExtension> Extensions { get; set; }

        /// <summary>
        ///     Gets the maximum number of data disks supported to be attached to the virtual machine size.
        /// </summary>
        public int MaxDataDiskCount { get; set; }

        /// <summary>
        ///     Gets the memory in MB.
        /// </summary>
        public int MemoryInMb { get; set; }

        /// <summary>
        ///     Gets the number of CPU cores.
        /// </summary>
        public int NumberOfCores { get; set; }

        /// <summary>
        ///     Gets the OS disk size in MB.
        /// </summary>
        public int OsDiskSizeInMb { get; set; }

        /// <summary>
        ///     Gets the extra resource disk size in MB.
        /// </summary>
        public int ResourceDiskSizeInMb { get; set; }

        /// <summary>
        ///     Whether its a Windows or Linux vm.
        /// </summary>
        public string OsType { get; set; }

        /// <summary>
        /// Null when no change time has been recorded.
        /// </summary>
        public DateTime? LastChanged { get; set; }

        /// <summary>
        ///     Get the ip address.
        /// </summary>
        /// <returns></returns>
        public string GetIpAddress()
        {
            // Null when there is no primary interface, it has no IP configurations, or none is
            // marked primary. If several interfaces are marked primary, the first in list order
            // wins. Throws if NetworkInterfaces itself is null.
            return NetworkInterfaces.FirstOrDefault(i => i.IsPrimaryNetworkInterface)?.IpConfigurations?
                .FirstOrDefault(c => c.IsPrimary)
                ?.PrivateIpAddress;
        }

        /// <summary>
        ///     Get the mac address.
        /// </summary>
        /// <returns></returns>
        public string GetMacAddress()
        {
            // Same primary-interface choice as GetIpAddress; null when no interface is primary.
            return NetworkInterfaces.FirstOrDefault(i => i.IsPrimaryNetworkInterface)?.MacAddress;
        }

        /// <summary>
        ///     Get a list of all mac addresses.
        /// </summary>
        /// <returns></returns>
        public List<string> GetMacAddresses()
        {
            // Blank MACs are dropped and duplicates collapsed with case-sensitive comparison, so
            // "AA-BB" and "aa-bb" both stay. Example: [A, null, A, B] gives [A, B].
            return NetworkInterfaces
                .Select(n => n.MacAddress)
                .Where(m => !string.IsNullOrWhiteSpace(m))
                .Distinct()
                .ToList();
        }
    }
}
