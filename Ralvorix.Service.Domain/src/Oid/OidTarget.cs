/*
 * Describes one target by kind, manufacturer, model and flags, plus the optional asset, asset
 * group or IP range it applies to, and its keys and collected data entries.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.ScanningTargets;

namespace Ralvorix.Service.Domain.Oid
{
	public class OidTarget
	{
		//Conversion factory
		public OidTarget()
		{
			// Both lists are created here, so keys and data entries can be added right after
			// construction.
			OidKeys = new List<OidKey>();
			OidDatas = new List<OidData>();
		}

		//Database fields
		public int OidTargetId { get; set; }
		public OidTargetType TargetType { get; set; }
		public string Manufacturer { get; set; }
		public string Model { get; set; }
		public bool Enabled { get; set; }
		public bool DeleteOnRescan { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// These optional ids pair with the navigation properties below; null leaves that link
		/// unset.
		/// </summary>
		public int? AssetId { get; set; }
		public int? AssetType { get; set; }
		public int? AssetGroupId { get; set; }
		public int? IprangeId { get; set; }
		public string Reportquery { get; set; }
		
        public Asset Asset { get; set; }
		public AssetGroup AssetGroup { get; set; }
		public IpRangeScanningTarget IpRangeScanningTarget { get; set; }
		public List<OidKey> OidKeys { get; set; }
		public List<OidData> OidDatas { get; set; }
	}
}
