/*
 * Holds one rule of a security group: its port range, direction, protocol and IP ranges.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class SecurityGroupPermission : IEntity
    {
        public int Id { get; set; }
        public int AWSSecurityGroupId { get; set; }
        /// <summary>
        /// FromPort, ToPort and IsInbound start at 0, 0 and false, so they are null only when a
        /// caller assigns null.
        /// </summary>
        public int? FromPort { get; set; } = 0;
        public int? ToPort { get; set; } = 0;
        public bool? IsInbound { get; set; } = false;
        public string IpProtocol { get; set; }
        public DateTime LastChanged { get; set; }
        public ICollection<SecurityGroupPermissionIpRange> SecurityGroupPermissionIpRanges { get; set; } = new List<SecurityGroupPermissionIpRange>();
    }
}
