/*
 * Entity for one asset: its group, status, add date, optional last-shipped date and its scan
 * records.
 */
using Ralvorix.Echo.Server.Domain.Enum;
using System;
using System.Collections.Generic;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class Asset : EntityBase
    {
        public Asset()
        {
            AssetDataList = new List<AssetData>();
            // A new asset starts enabled with an empty scan list, and AddDate keeps DateTime's
            // default value until it is set.
            Status = AssetStatus.Enabled;
        }

        public Guid AssetGroupId { get; set; }

        public AssetStatus Status { get; set; }

        public DateTime AddDate { get; set; }

        public DateTime? LastShippedDate { get; set; }

        public List<AssetData> AssetDataList { get; set; }
    }
}
