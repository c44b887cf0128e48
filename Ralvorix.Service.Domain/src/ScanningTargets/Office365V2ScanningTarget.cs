/*
 * Describes a named Office 365 scan target with its schedule, last update time and attached
 * credentials. Clone gives a copy with its own schedule object. IsScanNow combines the enabled
 * flag, the last scan time, the ScanNow flag and the schedule into a single due-now answer.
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
    public class Office365V2ScanningTarget : ScanningTarget<ScanSchedule>, IClonable<Office365V2ScanningTarget>, IHasScheduleId
    {
        public Office365V2ScanningTarget()
        {
            LastUpdate = new DateTime();
            // LastUpdate starts at DateTime.MinValue and the credential list starts empty, so
            // neither is null on a new object.
            Office365V2ScanningTargetCredentials = new List<Office365V2ScanningTargetCredential>();
        }
        public override int Id { get; set; }
        public int ScheduleId { get; set; }

        public override ScanSchedule ScanSchedule { get; set; }

        public DateTime? LastUpdate { get; set; }

        public string Name { get; set; }

        public List<Office365V2ScanningTargetCredential> Office365V2ScanningTargetCredentials { get; set; }

        /// <summary>
        /// ScanSchedule must be non-null. Name and Office365V2ScanningTargetCredentials are not
        /// assigned, so the copy has a null Name and an empty credential list.
        /// </summary>
        public Office365V2ScanningTarget Clone()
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
        /// Returns false when disabled, and true when never scanned or flagged ScanNow. Otherwise
        /// it asks the schedule, passing a LastScanned that is known to have a value.
        /// </summary>
        public bool IsScanNow()
        {
            if (!Enabled)
                return false;

            return !LastScanned.HasValue || ScanNow || ScanSchedule.IsScheduledNow(LastScanned);
        }
    }
}
