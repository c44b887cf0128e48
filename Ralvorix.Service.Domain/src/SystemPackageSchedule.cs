/*
 * Plain data holder for one package schedule row. It holds integer links to a schedule, a package,
 * an asset group and a reference, plus audit names and dates, Wol and retry values, a run mode,
 * and free-text query, parameter and filter strings. It has no logic.
 */
using System;

namespace Ralvorix.Service.Domain
{
    public class SystemPackageSchedule
    {
        public int Id { get; set; }

        public int? LinkType { get; set; }

        public int? ScheduleId { get; set; }

        public DateTime? CreationDate { get; set; }

        public DateTime? ModificationDate { get; set; }

        public string Executor { get; set; }

        public string Creator { get; set; }

        public string Modifier { get; set; }

        public bool? RunNow { get; set; }

        public int? PackageId { get; set; }

        public string Reportquery { get; set; }

        public int? AssetGroupId { get; set; }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }

        public bool? Wol { get; set; }

        public int? WolTime { get; set; }

        public string ReportParams { get; set; }

        public DateTime? RetryDate { get; set; }

        public int? RetryTime { get; set; }

        public bool? DeployAfterScan { get; set; }

        public int? RunMode { get; set; }

        public int? PackageScheduleReference { get; set; }

        public string Filters { get; set; }

        /// <summary>
        /// Nothing in this class sets or clears HasChanged, and it starts false.
        /// </summary>
        public bool HasChanged { get; set; }
    }
}
