/*
 * Represents a network interface in a resource group that may also carry a virtual machine id. It
 * adds a list of IP configurations to the shared interface fields of NetworkInterfaceBase. Clone
 * builds a detached copy: tags and DNS server lists become new collections, and each IP
 * configuration is copied into a new object. Editing the copy's collections therefore leaves the
 * source untouched.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Domain.AzureScanning
{
    public class NetworkInterface : NetworkInterfaceBase
    {
        public NetworkInterface()
        {
            IpConfigurations = new List<NetworkInterfaceIpConfiguration>();
        }

        public int ResourceGroupId { get; set; }

        /// <summary>
        /// Nullable, unlike ResourceGroupId, so an interface can exist without a virtual machine
        /// id.
        /// </summary>
        public int? AzureVirtualMachineId { get; set; }

        /// <summary>
        ///     Gets the IP configurations.
        /// </summary>
        public List<NetworkInterfaceIpConfiguration> IpConfigurations { get; set; }

        public NetworkInterface Clone()
        {
            // Id is not copied, so the clone starts at 0. NetworkSecurityGroup is shared as the
            // same object reference, not copied.
            var returnValue = new NetworkInterface
            {
                ResourceGroupId = ResourceGroupId,
                AzureVirtualMachineId = AzureVirtualMachineId,
                AzureId = AzureId,
                Name = Name,
                Region = Region,
                ProvisioningState = ProvisioningState,
                Tags = Tags?.ToDictionary(pair => pair.Key, pair => pair.Value),
                MacAddress = MacAddress,
                IsPrimaryNetworkInterface = IsPrimaryNetworkInterface,
                IsAcceleratedNetworkingEnabled = IsAcceleratedNetworkingEnabled,
                IsIpForwardingEnabled = IsIpForwardingEnabled,
                InternalDnsNameLabel = InternalDnsNameLabel,
                InternalFqdn = InternalFqdn,
                InternalDomainNameSuffix = InternalDomainNameSuffix,
                DnsServers = DnsServers?.ToList() ?? new List<string>(),
                AppliedDnsServers = AppliedDnsServers?.ToList() ?? new List<string>(),
                NetworkSecurityGroup = NetworkSecurityGroup,
                NetworkSecurityGroupId = NetworkSecurityGroupId,
            };

            // A null source list gives the clone an empty list. Each entry copies only the fields
            // listed here. Region, Tags, LeafDomainLabel, HasAssignedLoadBalancer, Id and
            // NetworkInterfaceId keep their constructor defaults, unlike the IpConfiguration copy
            // constructor.
            foreach (var item in IpConfigurations ?? Enumerable.Empty<NetworkInterfaceIpConfiguration>())
            {
                returnValue.IpConfigurations.Add(new NetworkInterfaceIpConfiguration
                {
                    AzureId = item.AzureId,
                    Name = item.Name,
                    ProvisioningState = item.ProvisioningState,
                    PrivateIpAddress = item.PrivateIpAddress,
                    PrivateIpAddressVersion = item.PrivateIpAddressVersion,
                    PrivateIpAllocationMethod = item.PrivateIpAllocationMethod,
                    IsPrimary = item.IsPrimary,
                    PublicIpAddress = item.PublicIpAddress,
                    PublicIpAddressVersion = item.PublicIpAddressVersion,
                    PublicIpAllocationMethod = item.PublicIpAllocationMethod,
                    Fqdn = item.Fqdn,
                    ReverseFqdn = item.ReverseFqdn,
                    IdleTimeoutInMinutes = item.IdleTimeoutInMinutes,
                });
            }

            return returnValue;
        }
    }
}
