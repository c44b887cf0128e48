/*
 * Describes one security group with its instances and permission rules. AwsContainerId is
 * nullable, so a group can exist without a container link. Both collections are typed as
 * ICollection but start as empty lists.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class SecurityGroup : IEntity
    {
        public int? AwsContainerId { get; set; }
        public int Id { get; set; }
        public string GroupId { get; set; }
        public string Name { get; set; }
        public string OwnerId { get; set; }
        public string Description { get; set; }
        public DateTime LastChanged { get; set; }
        public string VpcId { get; set; }
        public ICollection<Instance> Instances { get; set; } = new List<Instance>();
        public ICollection<SecurityGroupPermission> SecurityGroupPermissions { get; set; } = new List<SecurityGroupPermission>();
    }
}
