/*
 * Holds one CIDR range and its description for a permission rule, linked by the int
 * AwsSecurityGroupPermissionId.
 */
using System;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class SecurityGroupPermissionIpRange : IEntity
    {
        public int Id { get; set; }
        public int AwsSecurityGroupPermissionId { get; set; }
        public string CidrIp { get; set; }
        public string Description { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
