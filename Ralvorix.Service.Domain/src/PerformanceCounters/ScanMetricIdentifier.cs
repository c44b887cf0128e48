/*
 * Pairs an Id with a Name; it has no ToString override, so ScanMetric.ToString prints this type's
 * full name for it.
 */
namespace Ralvorix.Service.Domain.PerformanceCounters
{
	public class ScanMetricIdentifier :
		IEntity
	{
		//Conversion Factory
		public ScanMetricIdentifier()
		{
        }
        
        public ScanMetricIdentifier(int id, string name)
        {
            Id = id;
            Name = name;
        }
        
		public  int Id {get; set; }
        public string Name { get; set; }
	}
}
