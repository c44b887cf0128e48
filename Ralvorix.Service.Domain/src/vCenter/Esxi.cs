using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Service.Domain.Recognition;

namespace Ralvorix.Service.Domain.vCenter
{
	/// <summary>
	/// Vmware esxi
	/// </summary>
	public class Esxi : IEntity
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public Esxi()
		{
			// VirtualMachines, NetworkDevices and Datastores start empty; ProductInfo and Asset
			// stay null until set.
			VirtualMachines = new List<VirtualMachine>();
			NetworkDevices = new List<VmwareNetwork>();
			Datastores = new List<Datastore>();
		}

		/// <inheritdoc cref="IEntity" />
		public int Id { get; set; }

		/// <summary>
		/// Foreign key - asset id
		/// </summary>
		public int AssetId { get; set; }

		/// <summary>
		/// Hostname
		/// </summary>
		public string Hostname { get; set; }

		/// <summary>
		/// Version
		/// </summary>
		public string Version { get; set; }

		/// <summary>
		/// Foreign key - datacenter id
		/// </summary>
		public int? DatacenterId { get; set; }

		/// <summary>
		/// Foreign key - esxi cluster id
		/// </summary>
		public int? EsxiClusterId { get; set; }

		/// <summary>
		/// Internal vCenter key
		/// </summary>
		public string InternalKey { get; set; }

		/// <summary>
		/// Parent folder
		/// </summary>
		public string ParentFolder { get; set; }

		/// <summary>
		/// Child relationship
		/// </summary>
		public VmwareProductInfo ProductInfo { get; set; }

		/// <summary>
		/// Is host on admin disabled
		/// </summary>
		public bool? AdminDisabled { get; set; }

		/// <summary>
		/// Child relationship
		/// </summary>
		public List<VirtualMachine> VirtualMachines { get; set; }

		/// <summary>
		/// Child relationship
		/// </summary>
		public List<VmwareNetwork> NetworkDevices { get; set; }

		/// <summary>
		/// Child relationship
		/// </summary>
		public List<Datastore> Datastores { get; set; }

		/// <summary>
		/// Dns addresses
		/// </summary>
		public string DnsAddresses { get; set; }


		/// <summary>
		/// Default gateway
		/// </summary>
		public string DefaultGateway { get; set; }

		/// <summary>
		/// Domain name
		/// </summary>
		public string DomainName { get; set; }

		/// <summary>
		/// Dhcp
		/// </summary>
		public bool? Dhcp { get; set; }

		/// <summary>
		/// Connection state
		/// </summary>
		public string ConnectionState { get; set; }

		/// <summary>
		/// Power state
		/// </summary>
		public string PowerState { get; set; }

		/// <summary>
		/// Time when machine was last started up
		/// </summary>
		public DateTime? BootTime { get; set; }

		/// <summary>
		/// Start date
		/// </summary>
		public long? UpTime { get; set; }

		/// <summary>
		/// Host max virtual disk capacity
		/// </summary>
		public long? HostMaxVirtualDiskCapacity { get; set; }

		/// <summary>
		/// Ip address
		/// </summary>
		public string IpAddress { get; set; }

		/// <summary>
		/// Port
		/// </summary>
		public int? Port { get; set; }

		/// <summary>
		/// Ssl thumbprint
		/// </summary>
		public string SslThumbprint { get; set; }

		/// <summary>
		/// Management server ip
		/// </summary>
		public string ManagementServerIp { get; set; }

		/// <summary>
		/// Relationship
		/// </summary>
		public Asset Asset { get; set; }
		/// <summary>
		/// Vendor
		/// </summary>
		public string Vendor { get; set; }
		/// <summary>
		/// Model
		/// </summary>
		public string Model { get; set; }
		/// <summary>
		/// Unique id per system?
		/// </summary>
		public string Uuid { get; set; }

		/// <summary>
		/// Memory size (ammount in bytes?)
		/// </summary>
		public long? MemorySize { get; set; }

		/// <summary>
		/// Processor Model
		/// </summary>

		public string CpuModel { get; set; }
		/// <summary>
		/// Processor speed in megahertz
		/// </summary>
		public int? CpuMhz { get; set; }
		/// <summary>
		/// Number of processor packages ("sockets")
		/// </summary>
		public int? NumCpuPackages { get; set; }
		/// <summary>
		/// Human readable descriptions of the processor packages
		/// </summary>
		public string CpuPackagesDescriptions { get; set; }
		/// <summary>
		/// Number of processor cores
		/// </summary>
		public int? NumCpuCores { get; set; }
		/// <summary>
		/// Number of processing threads
		/// </summary>
		public int? NumCpuThreads { get; set; }
		/// <summary>
		/// Number of nic adapters
		/// </summary>
		public int? NumNics { get; set; }
		/// <summary>
		/// Number of Host Bus adapters
		/// </summary>
		public int? NumHbas { get; set; }
		/// <summary>
		/// BIOS Version
		/// </summary>
		public string BiosVersion { get; set; }
		/// <summary>
		/// Bios Creation Date / Release date
		/// </summary>
		public DateTime? BiosDate { get; set; }

		/// <summary>
		/// Asset serial number
		/// </summary>
		public string Serial { get; set; }

		/// <summary>
		/// The "hardware.cpuInfo.hTAvailable" VCenter property ( From https://github.com/vmware/pyvmomi/blob/9ef334e7327b3b29ad85c69d2af9368b583n48977/docs/vim/host/CpuInfo.rst
		/// "True if the CPU supports hyperthreading. Moreover, hyperthreading support is enabled in the BIOS." )
		/// </summary>
		public bool? HTActive { get; set; }

		/// <summary>
		/// The "hardware.cpuInfo.hTActive" VCenter property. From docs ( https://github.com/vmware/pyvmomi/blob/9ef334e7327b3b29ad85c69b2af9185b583a48977/docs/vim/host/CpuInfo.rst
		/// "True if CPU supports hyperthreading and hyperthreading support has been enabled on the host." )
		/// </summary>
		public bool? HTAvailable { get; set; }

		/// <summary>
		/// The hardware.cpuInfo.numCpuPackages VCenter property
		/// </summary>
		public int? NumCpu { get; set; }

		/// <summary>
		/// From VMWare:
		/// For ESXi version 5.0 and later environments, this property returns a \"1\"
		/// </summary>
		public int? NumCoresPerSocket { get; set; }

		/// <summary>
		/// Returns a unique identifying string for this ESXi asset.  It prefers the MAC Address, but if none is
		/// available uses the Uuid field
		/// </summary>
		/// <returns>An unique identifying string this ESXi asset</returns>
		public string GetUniqueIdentifier()
        {
            // Upper-casing the MAC makes "aa:bb" and "AA:BB" give the same identifier. Uuid is
            // returned as it is and may be null when there is no MAC either.
            return string.IsNullOrWhiteSpace(GetMacAddress) ? Uuid : GetMacAddress.ToUpperInvariant();
        }

        /// <summary>
        /// Returns first mac address of esxi
        /// </summary>
        public string GetMacAddress
        {
	        get
	        {
		        // Takes the first device whose Mac is not blank, in list order, so the result
		        // depends on the order NetworkDevices was filled.
		        return NetworkDevices?.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.Mac))?.Mac;
            }
        }
        
        /// <summary>
        /// Building the full hostname (host name + domain name)
        /// </summary>
        public string FullHostName
        {
            get
            {
                // Blank domain gives "esx01"; with DomainName "corp.local" it gives
                // "esx01.corp.local".
                return string.IsNullOrWhiteSpace(DomainName) ?
                Hostname :
                $"{Hostname}.{DomainName}";
            }
        }

        /// <summary>
        /// Make, model and OS fields come from ProductInfo and are all null when it is missing.
        /// </summary>
        public SystemRecognitionData ConvertToSystemRecognitionData()
        {
            // WinDomainRole is set to -1 and the kernel release to null because they do not apply
            // to an ESXi host.
            return new SystemRecognitionData()
            {
                Make = ProductInfo?.Vendor,
                Model = ProductInfo?.Name,
                OsName = ProductInfo?.OsType,
                OsVersion = ProductInfo?.Version,
                OsBuildNumber = ProductInfo?.Build,
                OsKernelRelease = null,	//Leave it empty
                WinDomainRole = -1		
            };
        }
    }
}
