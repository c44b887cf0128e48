/*
 * Describes a VMware Workspace ONE UEM scan target with its schedule, server name and attached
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
    public class VMwareWorkspaceOneUemScanningTarget : ScanningTarget<ScanSchedule>, IClonable<VMwareWorkspaceOneUemScanningTarget>, IHasScheduleId
    {
        /// <summary>
        /// The list is created per instance, so it is never null on a new object. Clone leaves the
        /// copy with its own empty list.
        /// </summary>
        public List<VMwareWorkspaceOneUemScanningTargetCredential> Credentials { get; set; } = new();

        public VMwareWorkspaceOneUemScanningTarget()
        {
            // LastUpdate starts as DateTime.MinValue, not null.
            LastUpdate = new DateTime();
        }

        public override int Id { get; set; }
        public int ScheduleId { get; set; }

        public override ScanSchedule ScanSchedule { get; set; }

        public override string ServerName { get; set; }

        public DateTime? LastUpdate { get; set; }

        /// <summary>
        /// ScanSchedule must be non-null because it is cloned through a member call. The
        /// credentials stay with the source object.
        /// </summary>
        public VMwareWorkspaceOneUemScanningTarget Clone()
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
        /// The short-circuit order means a disabled target is rejected first. An enabled target
        /// that was never scanned, or one flagged ScanNow, returns true before the schedule is
        /// read.
        /// </summary>
        public bool IsScanNow()
        {
            if (!Enabled)
                return false;

            return !LastScanned.HasValue || ScanNow || ScanSchedule.IsScheduledNow(LastScanned);
        }
    }
}
