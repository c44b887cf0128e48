using System.Collections.Generic;

namespace Ralvorix.Service.Domain.PerformanceCounters
{
	/// <summary>
	/// The base information for a scan, this is the overall information.
	/// </summary>
	public class PerformanceCountersScan :
		IEntity
	{
		//Conversion Factory
		public PerformanceCountersScan()
		{
			// Created empty so metrics can be added straight away.
			Metrics = new List<ScanMetric>(); 
		}
		
		public int Id { get; set; }
		public int AssetId { get; set; }
		public System.DateTime ScanDateTime { get; set; }
		public List<ScanMetric> Metrics { get; set; }
	}

	
}
