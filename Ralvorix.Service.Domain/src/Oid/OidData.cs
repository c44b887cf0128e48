/*
 * One stored label, key and data entry for an asset under a target, stamped with a change time.
 */
using System;
using Ralvorix.Service.Utilities.DateSources;

namespace Ralvorix.Service.Domain.Oid
{
	/// <summary>
	/// Data for an oidtarget
	/// </summary>
	public class OidData
	{
		/// <summary>
		/// Each new instance is stamped with DateTimeServiceHelper.GetDatabaseDateTime; set it
		/// after construction to keep a different time.
		/// </summary>
		public DateTime LastChanged { get; set; } = DateTimeServiceHelper.GetDatabaseDateTime();

		//conversion factory
		public OidData()
		{
		}

		//database
		public int OidDataId { get; set; }
		public int AssetId { get; set; }
		public int TargetId { get; set; }
		public string Label { get; set; }
		public string Key { get; set; }
		public string Data { get; set; }
        public Asset Asset { get; set; }
	}
}
