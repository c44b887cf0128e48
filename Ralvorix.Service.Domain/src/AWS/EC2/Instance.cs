/*
 * Describes one EC2 instance: its identity, state, placement, network addresses, image and
 * hardware details, and child lists for interfaces, volumes, security groups, product codes,
 * elastic GPUs and tags. Links to other records appear twice, as int keys such as AmiId, HostId
 * and AwsSubnetId and as string ids such as ImageId and SubnetId, and nothing here keeps the pairs
 * consistent. The Ami and Host navigation objects sit beside their int keys in the same way.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class Instance : IEntity
    {
        /// <summary>
        /// AssetId and AwsContainerId are non-nullable, so they read 0 until assigned. HostId,
        /// AwsSubnetId and AmiId may stay null when no host, subnet or image is linked.
        /// </summary>
        public int AssetId { get; set; }
        public int AwsContainerId { get; set; }
        public int? HostId { get; set; }
        public int? AwsSubnetId { get; set; }
        public int? AmiId { get; set; }
        public int Id { get; set; }
        public string InstanceId { get; set; }
        public string State { get; set; }
        public string Platform { get; set; }
        public string Kernel { get; set; }
        public string Name { get; set; }
        public string Environment { get; set; }
        public string KeyPairName { get; set; }
        public string VirtualizationType { get; set; }
        public string PublicDnsName { get; set; }
        public string PublicIpAddress { get; set; }
        public string Hypervisor { get; set; }
        public string Architecture { get; set; }
        public string InstanceProfileId { get; set; }
        public string InstanceProfileArn { get; set; }
        public string RootDeviceName { get; set; }
        public string RootDeviceType { get; set; }
        public string CpuCredits { get; set; }
        public string Region { get; set; }
        public string RegionCode { get; set; }
        public string AvailabilityZone { get; set; }
        public string GroupName { get; set; }
        public string LifeCycle { get; set; }
        public int? CoreCount { get; set; }
        public int? ThreadsPerCore { get; set; }
        public DateTime LastChanged { get; set; }
        public string VpcId { get; set; }
        public string ImageId { get; set; }
        public string SubnetId { get; set; }
        public string InstanceType { get; set; }
        public string PrivateDnsName { get; set; }
        public string PrivateIpAddress { get; set; }
        public string RamdiskId { get; set; }
        public bool? SourceDestCheck { get; set; }
        public string SriovNetSupport { get; set; }
        public string StateTransitionReason { get; set; }
        public string StateReason { get; set; }
        public bool? EnaSupport { get; set; }
        public DateTime? LaunchTime { get; set; }
        /// <summary>
        /// Computed on each read from VpcId: null or "" gives false, and any other text such as
        /// "vpc-1" gives true. It has no setter, so change VpcId instead.
        /// </summary>
        public bool IsVpc { get => !string.IsNullOrEmpty(VpcId); }
        public List<AwsNetworkInterface> NetworkInterfaces { get; set; } = new List<AwsNetworkInterface>();
        public List<Volume> Volumes { get; set; } = new List<Volume>();
        public List<SecurityGroup> SecurityGroups { get; set; } = new List<SecurityGroup>();
        public List<ProductCode> ProductCodes { get; set; } = new List<ProductCode>();
        public List<ElasticGpu> ElasticGpus { get; set; } = new List<ElasticGpu>();
        /// <summary>
        /// Each child list starts empty, so code can add to it without a null check.
        /// </summary>
        public List<Tag> Tags { get; set; } = new List<Tag>();

        public Asset Asset { get; set; }
        public bool IsLsAgentExclusive { get; set; }
        public Ami Ami { get; set; }
        public Host Host { get; set; }
    }
}
