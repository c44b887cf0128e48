/*
 * Report record with a title, a query, audit fields and a list of asset group scanning targets,
 * which the constructor starts as an empty list.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Service.Domain.ScanningTargets;

namespace Ralvorix.Service.Domain
{
    public class SystemReport
    {
        public string Reporttitle { get; set; } = string.Empty;

        public string Reportquery { get; set; }

        public string ChangedBy { get; set; }

        public string CreatedBy { get; set; }

        public DateTime? LastChanged { get; set; }

        public DateTime? Created { get; set; }

        public SystemReport()
        {
            AssetGroupScans = new List<AssetGroupScanningTarget>();
        }

        public List<AssetGroupScanningTarget> AssetGroupScans { get; set; }

        /// <summary>
        /// Copies only the title, query and scan list, so ChangedBy, CreatedBy, LastChanged and
        /// Created stay null on the clone. The list itself is new, so adding or removing items on
        /// one side leaves the other unchanged, but the entries are not cloned. A null
        /// AssetGroupScans makes the List constructor throw ArgumentNullException.
        /// </summary>
        public SystemReport Clone()
        {
            return new SystemReport
            {
                Reportquery = Reportquery,
                Reporttitle = Reporttitle,
                AssetGroupScans = new List<AssetGroupScanningTarget>(AssetGroupScans),
            };
        }
    }
}
