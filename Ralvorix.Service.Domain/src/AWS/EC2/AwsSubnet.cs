/*
 * Describes one subnet with the instances placed in it and its IPv6 CIDR blocks. AwsContainerId is
 * the int link to a Container, while SubnetId and VpcId are string identifiers.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class AwsSubnet : IEntity
    {
        public AwsSubnet()
        {

        }

        public int AwsContainerId { get; set; }
        public int Id { get; set; }
        public string SubnetId { get; set; }
        public string AvailabilityZone { get; set; }
        /// <summary>
        /// Null means the count was not supplied, which is different from zero free addresses.
        /// </summary>
        public int? AvailableIpAddressCount { get; set; }
        public string CidrBlock { get; set; }
        public bool? IsDefaultForAz { get; set; }
        public bool? IsMapPublicIpOnLaunch { get; set; }
        public string State { get; set; }
        public string VpcId { get; set; }
        public DateTime LastChanged { get; set; }
        public List<Instance> Instances { get; set; } = new List<Instance>();
        public List<SubnetIpv6Cidr> SubnetIpv6Cidrs { get; set; } = new List<SubnetIpv6Cidr>();
    }
}
