/*
 * Describes one virtual machine as an entity: its identity keys, host link, guest OS details,
 * hardware counts, snapshots, guest network adapters and tools status. The address and identifier
 * getters read the VM's own fields first and fall back to the adapters in NetworkDevices.
 * GetUniqueIdentifier builds on GetMacAddress and ends its candidate list with a new GUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Service.Domain.vCenter
{
    public class VirtualMachine : IEntity
    {
        private AssetTypes _assetType;

        /// <summary>
        /// Defaults to 0 rather than null; the string ToolsStatus below is marked NotMapped, so
        /// only these byte forms are part of the entity mapping.
        /// </summary>
        public byte? ToolsStatusAsByte { get; set; } = 0;

        public byte? ToolsVersionStatusAsByte { get; set; } = 0;

        public byte? ToolsRunningStatusAsByte { get; set; } = 0;

        public VirtualMachine()
        {
            // Starting every collection empty lets callers add items without a null check, though
            // the setters can still replace them with null.
            NetworkDevices = new List<VmwareGuestNetwork>();
            Snapshots = new List<Snapshot>();
            AssetMacAddresses = new List<AssetMacAddress>();
        }

        public int Id { get; set; }

        public int AssetId { get; set; }

        public int? HostId { get; set; }

        public Esxi Host { get; set; }

        public string InternalKey { get; set; }

        public string EsxiKey { get; set; }

        public DateTime? BootTime { get; set; }

        public List<VmwareGuestNetwork> NetworkDevices { get; set; }

        public string GuestId { get; set; }

        public string GuestFullName { get; set; }

        public string HostName { get; set; }

        public string DomainName { get; set; }

        public string Fqdn { get; set; }

        public string Version { get; set; }

        public string Ipv4Address { get; set; }

        public string ConfigName { get; set; }

        public decimal? MemorySizeMb { get; set; }

        public int? NumCpu { get; set; }

        public int? NumEthernetCards { get; set; }

        public int? NumVirtualDisks { get; set; }
        
        public string Uuid { get; set; }

        public string InstanceUuid { get; set; }

        public long? UnsharedStorage { get; set; }

        public string IsRunning { get; set; }

        public List<Snapshot> Snapshots { get; set; }

        public string ToolsVersion { get; set; }

        /// <summary>
        /// NotMapped keeps these strings out of the Entity Framework mapping; their values are not
        /// stored with the entity.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string ToolsStatus { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string ToolsVersionStatus { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string ToolsRunningStatus { get; set; }

        public int? DatastoreClusterDrsVmOverrideId { get; set; }

        public Asset Asset { get; set; }

        public string MacAddress { get; set; }

        public string GetMacAddress
        {
            get
            {
                // An explicit MacAddress wins and is upper-cased; a MAC taken from an adapter is
                // returned as stored, so letter case can differ between the two sources.
                if (!string.IsNullOrWhiteSpace(MacAddress))
                {
                    return MacAddress.ToUpperInvariant();
                }

                // Takes the first adapter whose Mac is not blank; yields null when NetworkDevices
                // is null, empty or holds only blank MACs.
                return NetworkDevices?.Select(nd => nd.Mac).FirstOrDefault(mac => !string.IsNullOrWhiteSpace(mac));
            }
        }

        public string GetIpAddress
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Ipv4Address))
                {
                    return Ipv4Address;
                }

                return NetworkDevices?.Select(nd => nd.IpAddress).FirstOrDefault(ipAddress => !string.IsNullOrWhiteSpace(ipAddress));
            }
        }

        public AssetTypes? AssetType
        {
            get => _assetType;
            // Setting null stores the enum's default value, so the getter never returns null.
            set => _assetType = value.GetValueOrDefault();
        }

        public string GetUniqueIdentifier()
        {
            // Candidates are listed in priority order: MAC, Uuid, ConfigName, then a GUID that is
            // newly generated on every call, so an identifier drawn from it differs each time.
            return new[] { GetMacAddress, Uuid, ConfigName, Guid.NewGuid().ToString() }.Coalesce();
        }

        public List<AssetMacAddress> AssetMacAddresses { get; set; }

        public bool IsExcluded { get; set; }

        public bool IsLsAgentExclusive { get; set; }
    }
}
