/*
 * Describes one dedicated host with its CPU, socket and capacity figures and the instances placed
 * on it. Every count is nullable, so null means the value was not reported rather than zero.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class Host : IEntity
    {
        public int Id { get; set; }
        public string HostId { get; set; }
        public bool? AutoPlacement { get; set; }
        public string AvailabilityZone { get; set; }
        public int? AvailableVCpus { get; set; }
        public int? Cores { get; set; }
        public string InstanceType { get; set; }
        public int? Sockets { get; set; }
        public int? TotalVCpus { get; set; }
        public DateTime? ReleaseTime { get; set; }
        public int? AvailableCapacity { get; set; }
        public int? TotalCapacity { get; set; }
        public string State { get; set; }
        public DateTime LastChanged { get; set; }
        public List<Instance> Instances { get; set; } = new List<Instance>();
        /// <summary>
        /// Kept apart from Instances. This class does not derive one list from the other, so the
        /// string ids and the objects can differ.
        /// </summary>
        public List<string> InstanceIds { get; set; } = new List<string>();
    }
}
