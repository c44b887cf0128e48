/*
 * Holds one key and value pair attached to an instance through AwsInstanceId.
 */
using System;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class Tag : IEntity
    {
        public int AwsInstanceId { get; set; }
        public int Id { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
