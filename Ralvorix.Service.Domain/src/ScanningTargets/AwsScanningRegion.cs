/*
 * Describes an AWS region to scan, with its schedule and last update time. Clone builds a copy
 * with its own Region and ScanSchedule objects. IsScanNow decides from the enabled flag, the last
 * scan time, the ScanNow flag and the schedule whether a scan is due.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Ralvorix.Service.Domain.AWS.EC2;
using Ralvorix.Service.Domain.Interfaces;
using Ralvorix.Service.Domain.ScanSchedules;

namespace Ralvorix.Service.Domain.ScanningTargets
{
    public class AwsScanningRegion : ScanningTarget<ScanSchedule>, IClonable<AwsScanningRegion>, IHasScheduleId
    {
        public AwsScanningRegion()
        {
            // new DateTime() is DateTime.MinValue, not null, so LastUpdate.HasValue is already
            // true on a fresh object.
            LastUpdate = new DateTime();
        }

        public AwsScanningRegion(string servername) : this()
        {
            ServerName = servername;
        }

        public override int Id { get; set; }
        public int ScheduleId { get; set; }
        public override ScanSchedule ScanSchedule { get; set; }
        public int RegionId { get; set; }
        public AwsRegion Region { get; set; }
        public DateTime? LastUpdate { get; set; }

        /// <summary>
        /// Region and ScanSchedule must be non-null because both are cloned through member calls.
        /// Every other value, CloudId included, is copied by plain assignment.
        /// </summary>
        public AwsScanningRegion Clone()
        {
            return new()
            {
                Id = Id,
                RegionId = RegionId,
                Region = Region.Clone(),
                ScheduleId = ScheduleId,
                ScanSchedule = ScanSchedule.Clone(),
                Enabled = Enabled,
                LastScanned = LastScanned,
                ScanNow = ScanNow,
                Description = Description,
                ErrorText = ErrorText,
                ServerName = ServerName,
                LastUpdate = LastUpdate,
                CloudId = CloudId
            };
        }

        /// <summary>
        /// A disabled region never scans. Otherwise a region that was never scanned, or one flagged
        /// ScanNow, is due at once, and only then is the schedule consulted. For example, Enabled
        /// true with LastScanned null returns true without reading ScanSchedule.
        /// </summary>
        public bool IsScanNow()
        {
            if (!Enabled)
                return false;

            return !LastScanned.HasValue || ScanNow || ScanSchedule.IsScheduledNow(LastScanned);
        }
    }
}
