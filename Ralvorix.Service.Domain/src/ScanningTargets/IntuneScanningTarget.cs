/*
 * Describes an Intune scan target with its schedule, last update time and attached credentials.
 * Clone gives a copy with its own schedule object. IsScanNow decides from the enabled flag, the
 * last scan time, the ScanNow flag and the schedule whether a scan is due.
 */
using Ralvorix.Service.Domain.Interfaces;
using Ralvorix.Service.Domain.ScanningTargetCredentials;
using Ralvorix.Service.Domain.ScanSchedules;
using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.ScanningTargets
{
    public class IntuneScanningTarget : ScanningTarget<ScanSchedule>, IClonable<IntuneScanningTarget>, IHasScheduleId
    {
        public IntuneScanningTarget()
        {
            LastUpdate = new DateTime();
            // The credential list starts empty, never null; Clone relies on this and does not copy
            // the source's list.
            Credentials = new List<IntuneScanningTargetCredential>();
        }
        public override int Id { get; set; }
        public int ScheduleId { get; set; }

        public override ScanSchedule ScanSchedule { get; set; }

        public DateTime? LastUpdate { get; set; }

        public List<IntuneScanningTargetCredential> Credentials { get; set; }

        /// <summary>
        /// ScanSchedule must be non-null. LastUpdate, LastScanned and the other values are copied
        /// as they stand, and the credentials stay behind.
        /// </summary>
        public IntuneScanningTarget Clone()
        {
            return new()
            {
                Id = Id,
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
        /// Example: Enabled true, LastScanned set and ScanNow true returns true without consulting
        /// the schedule. With ScanNow false, the result comes from IsScheduledNow(LastScanned).
        /// </summary>
        public bool IsScanNow()
        {
            if (!Enabled)
                return false;

            return !LastScanned.HasValue || ScanNow || ScanSchedule.IsScheduledNow(LastScanned);
        }
    }
}
