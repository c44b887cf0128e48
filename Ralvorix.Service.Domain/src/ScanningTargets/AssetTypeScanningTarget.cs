/*
 * Describes a scan of assets by type or by group on a recurring schedule. It carries a report
 * link, the asset group and the server that runs the scan.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Ralvorix.Service.Domain.ScanSchedules;

namespace Ralvorix.Service.Domain.ScanningTargets
{
    public class AssetTypeScanningTarget : ScanningTarget<RecurringScanSchedule>
    {
        public AssetTypeScanningTarget()
        {
        }

        public override int Id { get; set; }
        public int? Type { get; set; }
        public int? AssetType { get; set; }
        public DateTime? LastAssetTypescan { get; set; }

        public bool? DNS { get; set; }

        public SystemReport SystemReport { get; set; }

        public int? AssetGroupId { get; set; }

        public AssetGroup AssetGroup { get; set; }

        public string Report { get; set; }

        public AsServer ScanningServer { get; set; }

        /// <summary>
        /// ErrorText and LastScanned are overridden only to add NotMapped, so Entity Framework does
        /// not store them for this type.
        /// </summary>
        [NotMapped]
        public override string ErrorText { get; set; }

        [NotMapped]
        public override DateTime? LastScanned { get; set; }

        /// <summary>
        /// Each instance gets its own RecurringScanSchedule, so ScanSchedule is never null on a new
        /// object.
        /// </summary>
        public override RecurringScanSchedule ScanSchedule { get; set; } = new();
    }
}
