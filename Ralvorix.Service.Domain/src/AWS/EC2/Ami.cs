/*
 * Carries the attributes of one EC2 machine image together with the Instance objects linked to it.
 * Id is the int key, while ImageId is a separate string identifier. Instance points back to an
 * image in two ways, through its int AmiId and its string ImageId.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class Ami : IEntity
    {
        public int Id { get; set; }
        public string ImageId { get; set; }
        public string Architecture { get; set; }
        public DateTime? CreationDate { get; set; }
        public string Description { get; set; }
        public bool? EnaSupport { get; set; }
        public string ImageLocation { get; set; }
        public string ImageOwnerAlias { get; set; }
        public string ImageType { get; set; }
        public string Name { get; set; }
        public string OwnerId { get; set; }
        public bool? Public { get; set; }
        public string State { get; set; }
        public string StateReason { get; set; }
        public string RootDeviceName { get; set; }
        public string RootDeviceType { get; set; }
        public string VirtualizationType { get; set; }
        public string SriovNetSupport { get; set; }
        public string Platform { get; set; }
        public string Hypervisor { get; set; }
        public DateTime LastChanged { get; set; }
        /// <summary>
        /// Starts as an empty list, so code can add linked instances without a null check.
        /// </summary>
        public List<Instance> Instances { get; set; } = new List<Instance>();
    }
}
