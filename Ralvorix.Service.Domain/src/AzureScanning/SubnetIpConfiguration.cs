/*
 * IP configuration within a subnet. Copying from another SubnetIpConfiguration keeps SubnetId,
 * while copying from a plain IpConfiguration leaves it at 0.
 */
namespace Ralvorix.Service.Domain.AzureScanning
{
    public class SubnetIpConfiguration : IpConfiguration
    {
        public SubnetIpConfiguration()
        {
        }

        public SubnetIpConfiguration(IpConfiguration ipConfiguration) : base(ipConfiguration)
        {
        }

        public SubnetIpConfiguration(SubnetIpConfiguration ipConfiguration) : base(ipConfiguration)
        {
            SubnetId = ipConfiguration.SubnetId;
        }


        public int SubnetId { get; set; }
    }
}
