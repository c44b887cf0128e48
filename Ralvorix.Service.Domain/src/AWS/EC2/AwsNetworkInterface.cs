/*
 * Describes one network interface on an instance and holds the IpAddress entries assigned to it.
 * AwsInstanceId is an int key, distinct from the string NetworkInterfaceId, and each IpAddress
 * points back through its own AwsNetworkInterfaceId.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class AwsNetworkInterface : IEntity
    {
        public int AwsInstanceId { get; set; }
        public int Id { get; set; }
        public string NetworkInterfaceId { get; set; }
        public string PrivateIpAddress { get; set; }
        public string PrivateDnsName { get; set; }
        public string MacAddress { get; set; }
        public string OwnerId { get; set; }
        public string SubnetId { get; set; }
        /// <summary>
        /// The nullable flags keep three states: null when the value is unknown, otherwise true or
        /// false.
        /// </summary>
        public bool? IsSourceDestChecked { get; set; }
        public string Status { get; set; }
        public DateTime? AttachTime { get; set; }
        public string Description { get; set; }
        public string InterfaceType { get; set; }
        public string RequesterId { get; set; }
        public bool? IsRequesterManaged { get; set; }
        public string AvailabilityZone { get; set; }
        public bool? IsDeleteOnTermination { get; set; }
        public DateTime LastChanged { get; set; }
        public List<IpAddress> IpAddresses { get; set; } = new List<IpAddress>();
    }
}
