/*
 * Describes a subnet of a network, linked through NetworkId. It holds an address prefix, a list of
 * IP configurations that starts empty, and an optional network security group with a nullable id.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AzureScanning
{
    public class Subnet : AzureBaseType
    {
        public Subnet()
        {
            SubnetIpConfigurations = new List<SubnetIpConfiguration>();
        }

        public int NetworkId { get; set; }
        public string AddressPrefix { get; set; }
        public List<SubnetIpConfiguration> SubnetIpConfigurations { get; set; }

        /// <summary>
        ///     Gets the network security group of this subnet.
        /// </summary>
        public NetworkSecurityGroup NetworkSecurityGroup { get; set; }
        public int? NetworkSecurityGroupId { get; set; }
    }
}
