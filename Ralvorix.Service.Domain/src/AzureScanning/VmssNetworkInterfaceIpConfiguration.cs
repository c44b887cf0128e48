/*
 * IP configuration for a VmssNetworkInterface. Copying from the same type keeps
 * VmssNetworkInterfaceId, while copying from a plain IpConfiguration copies only the base fields
 * and leaves that id at 0.
 */
namespace Ralvorix.Service.Domain.AzureScanning
{
    public class VmssNetworkInterfaceIpConfiguration : IpConfiguration
    {
        public VmssNetworkInterfaceIpConfiguration()
        {
        }

        public VmssNetworkInterfaceIpConfiguration(IpConfiguration ipConfiguration)
            : base(ipConfiguration)
        {
        }

        public VmssNetworkInterfaceIpConfiguration(VmssNetworkInterfaceIpConfiguration ipConfiguration)
            : base(ipConfiguration)
        {
            VmssNetworkInterfaceId = ipConfiguration.VmssNetworkInterfaceId;
        }

        public int VmssNetworkInterfaceId { get; set; }
    }
}
