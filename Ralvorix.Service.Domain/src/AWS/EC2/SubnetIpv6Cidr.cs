/*
 * Holds one IPv6 CIDR block and its state for a subnet, linked by the int AWSSubnetId.
 */
using System;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class SubnetIpv6Cidr : IEntity
    {
        public int Id { get; set; }
        public int AWSSubnetId { get; set; }
        public string Ipv6CidrBlock { get; set; }
        public string State { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
