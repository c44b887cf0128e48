/*
 * Describes one storage volume and its attachment: size, type, encryption, snapshot, IOPS, key id,
 * device and attach time. It refers to its instance by the int AwsInstanceId and by the string
 * InstanceId, and this class does not keep the two in step.
 */
using System;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class Volume : IEntity
    {
        public int AwsInstanceId { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Null means the size was not reported, not a size of zero.
        /// </summary>
        public int? Size { get; set; }
        public DateTime? CreationDate { get; set; }
        public string State { get; set; }
        public string VolumeId { get; set; }
        public bool? IsEncrypted { get; set; }
        public string VolumeType { get; set; }
        public string SnapShotId { get; set; }
        public bool? IsDeleteOnTermation { get; set; }
        public int? Iops { get; set; }
        public string AvailabilityZone { get; set; }
        public string KmsKeyId { get; set; }
        public string AttachmentState { get; set; }
        public string Device { get; set; }
        public DateTime? AttachTime { get; set; }
        public DateTime LastChanged { get; set; }
        public string InstanceId { get; set; }
    }
}
