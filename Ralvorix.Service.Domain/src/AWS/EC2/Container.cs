/*
 * Groups the subnets, instances and security groups of one VPC-style network together with its
 * Asset. AssetId and Asset both describe the asset link, and this class does not keep them in
 * step, so setting one leaves the other unchanged.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class Container : IEntity
    {
        public int AssetId { get; set; }
        public int Id { get; set; }
        public string Type { get; set; }
        public bool? IsDefault { get; set; }
        public string State { get; set; }
        public string VpcId { get; set; }
        public string Region { get; set; }
        public string Name { get; set; }
        public string RegionCode { get; set; }
        public string InstanceTenancy { get; set; }
        public DateTime LastChanged { get; set; }

        public List<AwsSubnet> Subnets { get; set; } = new List<AwsSubnet>();
        public List<Instance> Instances { get; set; } = new List<Instance>();
        public List<SecurityGroup> SecurityGroups { get; set; } = new List<SecurityGroup>();

        public Asset Asset { get; set; }
        /// <summary>
        /// Plain bool, so it is false unless set.
        /// </summary>
        public bool IsLsAgentExclusive { get; set; }
    }
}
