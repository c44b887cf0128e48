/*
 * Describes a named Intune scan target with its schedule, attached credentials and an
 * AlwaysIncludeAllIntuneRecords switch. Clone gives a copy with its own schedule object. IsScanNow
 * combines the enabled flag, the last scan time, the ScanNow flag and the schedule into a single
 * due-now answer.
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
    public class IntuneV2ScanningTarget : ScanningTarget<ScanSchedule>, IClonable<IntuneV2ScanningTarget>, IHasScheduleId
    {
        public IntuneV2ScanningTarget()
        {
            LastUpdate = new DateTime();
            // LastUpdate starts at DateTime.MinValue and the credential list starts empty, so
            // neither is null on a new object.
            Credentials = new List<IntuneV2ScanningTargetCredential>();
        }
        public override int Id { get; set; }
        public int ScheduleId { get; set; }

        public override ScanSchedule ScanSchedule { get; set; }

        public DateTime? LastUpdate { get; set; }

        public string Name { get; set; }

        public bool AlwaysIncludeAllIntuneRecords { get; set; }

        public List<IntuneV2ScanningTargetCredential> Credentials { get; set; }

        /// <summary>
        /// ScanSchedule must be non-null. AlwaysIncludeAllIntuneRecords is copied; Name and
        /// Credentials are not assigned, so the copy has a null Name and an empty credential list.
        /// </summary>
        public IntuneV2ScanningTarget Clone()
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
                CloudId = CloudId,
                AlwaysIncludeAllIntuneRecords = AlwaysIncludeAllIntuneRecords,
            };
        }

        /// <summary>
        /// Disabled targets return false before anything else is read. A null LastScanned or a true
        /// ScanNow returns true. Only otherwise is IsScheduledNow called, and always with a
        /// LastScanned that has a value.
        /// </summary>
        public bool IsScanNow()
        {
            if (!Enabled)
                return false;

            return !LastScanned.HasValue || ScanNow || ScanSchedule.IsScheduledNow(LastScanned);
        }
    }
}
