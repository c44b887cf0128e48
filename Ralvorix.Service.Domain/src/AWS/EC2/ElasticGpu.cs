/*
 * Holds one elastic GPU's id, health, state, type and zone. It is linked to an instance twice, by
 * the int AwsInstanceId and by the string InstanceId.
 */
using System;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class ElasticGpu : IEntity
    {
        public int AwsInstanceId { get; set; }
        public int Id { get; set; }
        public string ElasticGpuId { get; set; }
        public string Health { get; set; }
        public string State { get; set; }
        public string Type { get; set; }
        public string AvailabilityZone { get; set; }
        public DateTime LastChanged { get; set; }
        public string InstanceId { get; set; }
    }
}
