/*
 * Defines a performance counter target: the assets or asset group it covers, how often it runs,
 * its report link and a scan record per scan server. IsScanNow combines the enabled flag,
 * IntervalInMinutes and the record for a given server to decide whether that server should scan
 * now. Clone builds a copy whose child lists can be changed without affecting the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Service.Domain.Interfaces;

namespace Ralvorix.Service.Domain.PerformanceCounters
{
	/// <summary>
	///     Ralvorix.Service.Domain.PerformanceCounters.PerformanceCounterTarget
	/// </summary>
	public class PerformanceCounterTarget : IEntity, IClonable<PerformanceCounterTarget>
	{
		//Conversion Factory
		public PerformanceCounterTarget()
		{
			// LastUpdate starts at tick zero, the smallest DateTime, instead of null.
			LastUpdate                       = new DateTime(0L);
			PerformanceCounterTargetAssets   = new List<PerformanceCounterTargetAsset>();
			PerformanceCounterTargetScans    = new List<PerformanceCounterTargetScan>();
		}

		/// <summary>
		///     Properties
		/// </summary>
		public int Id { get; set; }

		public bool Enabled { get; set; }
		public int IntervalInMinutes { get; set; }
		public string Name { get; set; }
		public DateTime? LastUpdate { get; set; }
		public TargetGroupType TargetGroupType { get; set; }
		public string ReportQuery { get; set; }
		public SystemReport Report { get; set; }
		public int? AssetGroupId { get; set; }
		public AssetGroup AssetGroup { get; set; }
		public List<PerformanceCounterTargetAsset> PerformanceCounterTargetAssets { get; set; }
		public List<PerformanceCounterTargetScan> PerformanceCounterTargetScans { get; set; }
		public long? Metrics { get; set; }

		/// <summary>
		/// Report and AssetGroup are cloned only when present, and both child lists are rebuilt by
		/// cloning each item. Both lists must be non-null here, because Select on null throws
		/// ArgumentNullException.
		/// </summary>
		public PerformanceCounterTarget Clone()
		{
			return new PerformanceCounterTarget
			{
				Id = Id,
				Enabled = Enabled,
				IntervalInMinutes = IntervalInMinutes,
				Name = Name,
				LastUpdate = LastUpdate,
				TargetGroupType = TargetGroupType,
				ReportQuery = ReportQuery,
				Report = Report?.Clone(),
				AssetGroupId = AssetGroupId,
				AssetGroup = AssetGroup?.Clone(),
				PerformanceCounterTargetAssets = PerformanceCounterTargetAssets.Select(x => x.Clone()).ToList(),
				PerformanceCounterTargetScans  = PerformanceCounterTargetScans.Select(x => x.Clone()).ToList(),
                Metrics = Metrics
            };
		}

		/// <summary>
		/// Disabled always gives false. The scan record is chosen by exact, case-sensitive
		/// ScanServer match, and the first match wins; if there is no record or no Lastscanned, the
		/// result is true, so a new server scans at once. Otherwise the target is due only when
		/// Lastscanned plus the interval is strictly before refDate: with Lastscanned 10:00 and
		/// IntervalInMinutes 15, a refDate of 10:15 gives false and 10:16 gives true.
		/// </summary>
		public bool IsScanNow(string scanServer, DateTime refDate)
		{
			if (!Enabled)
			{
				return false;
			}

			PerformanceCounterTargetScan pcts = PerformanceCounterTargetScans.FirstOrDefault(x => x.ScanServer == scanServer);
			if (pcts == null)
			{
				return true;
			}

			if (pcts.Lastscanned == null)
			{
				return true;
			}

			return pcts.Lastscanned.Value.AddMinutes(IntervalInMinutes) < refDate;
		}
	}


	public class  PerformanceCounterTargetAsset : IEntity
	{
		//Conversion factory
		public PerformanceCounterTargetAsset()
		{
		}

		//Fields
		public int Id { get; set; }
		public int PerformanceCounterTargetId { get; set; }
		public int AssetId { get; set; }
        public Asset Asset { get; set; }

		/// <summary>
		/// Shallow copy: Asset is shared with the source, not cloned.
		/// </summary>
		public PerformanceCounterTargetAsset Clone()
		{
			return new PerformanceCounterTargetAsset
			{
				Id = Id,
				PerformanceCounterTargetId = PerformanceCounterTargetId,
				AssetId = AssetId,
				Asset = Asset
			};
		}
	}


	public class PerformanceCounterTargetScan : IEntity
	{
		//Conversion Factory
		public PerformanceCounterTargetScan()
		{
		}

		//Properties
		public int Id { get; set; }
		public int PerformanceCounterTargetId { get; set; }
		public string ScanServer { get; set; }
		public DateTime? Lastscanned { get; set; }
		public string ErrorText { get; set; }

		/// <summary>
		/// Every field is a value type or string, so this copy is fully independent.
		/// </summary>
		public PerformanceCounterTargetScan Clone()
		{
			return new PerformanceCounterTargetScan
			{
				Id = Id,
				PerformanceCounterTargetId = PerformanceCounterTargetId,
				ScanServer = ScanServer,
				Lastscanned = Lastscanned,
				ErrorText = ErrorText
			};
		}
	}
}
