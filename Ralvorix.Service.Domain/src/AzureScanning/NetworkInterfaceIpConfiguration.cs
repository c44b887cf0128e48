/*
 * IP configuration of a network interface. Both copy constructors reuse the base field copy, but
 * only the same-type overload also carries NetworkInterfaceId over.
 */
namespace Ralvorix.Service.Domain.AzureScanning
{
    public class NetworkInterfaceIpConfiguration : IpConfiguration
    {
        public NetworkInterfaceIpConfiguration()
        {
        }

        public NetworkInterfaceIpConfiguration(IpConfiguration ipConfiguration) : base(ipConfiguration)
        {
        }

        public NetworkInterfaceIpConfiguration(NetworkInterfaceIpConfiguration ipConfiguration)
            : base(ipConfiguration)
        {
            NetworkInterfaceId = ipConfiguration.NetworkInterfaceId;
        }

        public int NetworkInterfaceId { get; set; }
    }
}
