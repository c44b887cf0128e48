/*
 * Describes an Azure scan target with a name, filters and attached credentials on a ScanSchedule.
 * Clone copies it with its own schedule and filter objects. IsScanNow combines the enabled flag,
 * the last scan time, the ScanNow flag and the schedule into a single due-now answer.
 */
using Ralvorix.Service.Domain.AzureScanning;
using Ralvorix.Service.Domain.Interfaces;
using Ralvorix.Service.Domain.ScanningTargetCredentials;
using Ralvorix.Service.Domain.ScanSchedules;
using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Ralvorix.Service.Domain.ScanningTargets
{
    public class AzureScanningTarget : ScanningTarget<ScanSchedule>, IClonable<AzureScanningTarget>
    {
        /// <summary>
        /// The list is created per instance, so it is never null on a new object. Clone leaves the
        /// copy with its own fresh, empty list rather than the source's credentials.
        /// </summary>
        public List<AzureScanningTargetCredential> Credentials { get; set; } = new();

        public AzureScanningTarget()
        {
            // LastUpdate starts as DateTime.MinValue, not null, so HasValue is true from
            // construction.
            LastUpdate = new DateTime();
            FiltersAsObject = new List<AzureScanningFilter>();
        }

        public override int Id { get; set; }

        public override ScanSchedule ScanSchedule { get; set; }

        public int ScheduleId { get; set; }

        public string Name { get; set; }

        public DateTime? LastUpdate { get; set; }

        public List<AzureScanningFilter> FiltersAsObject { get; set; }

        /// <summary>
        /// Newtonsoft skips this array, so only FiltersAsObject is written to JSON.
        /// </summary>
        [JsonIgnore]
        public string[] Filters { get; set; }

        /// <summary>
        /// ScanSchedule and FiltersAsObject must be non-null. Each filter is cloned into a new
        /// list, so editing the copy's filters leaves the source unchanged.
        /// </summary>
        public AzureScanningTarget Clone()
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
                Name = Name,
                LastUpdate = LastUpdate,
                FiltersAsObject = FiltersAsObject.Select(x => x.Clone()).ToList(),
                CloudId = CloudId
            };
        }

        /// <summary>
        /// Returns false when disabled. It returns true when the target was never scanned or is
        /// flagged ScanNow. Otherwise it returns whatever the schedule reports for the last scan
        /// time; for example, Enabled true, LastScanned set and ScanNow false defers entirely to
        /// IsScheduledNow.
        /// </summary>
        public bool IsScanNow()
        {
            if (!Enabled)
                return false;

            return !LastScanned.HasValue || ScanNow || ScanSchedule.IsScheduledNow(LastScanned);
        }
    }
}
