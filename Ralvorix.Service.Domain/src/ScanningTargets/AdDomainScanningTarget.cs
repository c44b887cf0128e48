/*
 * Describes an Active Directory domain to scan from a given server, with its sites, its OUs and
 * three timing values in seconds. It has no real schedule: ScanSchedule is an unmapped
 * EmptyScanSchedule.
 */
using Newtonsoft.Json;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Ralvorix.Service.Domain.ActiveDirectory;
using Ralvorix.Service.Domain.ScanSchedules;

namespace Ralvorix.Service.Domain.ScanningTargets
{
    public class AdDomainScanningTarget : ScanningTarget<EmptyScanSchedule>
    {
        public AdDomainScanningTarget()
        {
            // Both object lists start empty, so callers can add to them right away without null
            // checks.
            SitesAsObject = new();
            OusAsObject = new();
        }

        public override int Id { get; set; }

        /// <summary>
        /// Entity Framework leaves this property out of the model. null! only silences the nullable
        /// warning, so reading it before it is set gives null.
        /// </summary>
        [NotMapped]
        public override EmptyScanSchedule ScanSchedule { get; set; } = null!;

        public AsServer ScanningServer { get; set; }
        public string Domainname { get; set; }
        public string Netbiosname { get; set; }

        public virtual List<AdDomainSite> SitesAsObject { get; set; }
        public virtual List<AdDomainOu> OusAsObject { get; set; }
        public virtual int IntervalInSeconds { get; set; }
        public virtual int MinRescanTimeInSeconds { get; set; }
        public virtual int MaxRescanTimeInSeconds { get; set; }

        /// <summary>
        /// Newtonsoft skips Sites and Ous, so only SitesAsObject and OusAsObject are written to
        /// JSON.
        /// </summary>
        [JsonIgnore]
        public string[] Sites { get; set; }

        [JsonIgnore]
        public string[] Ous { get; set; }
    }
}
