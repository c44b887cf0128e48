/*
 * One measured value of a performance metric within a scan, optionally tied to an identifier, with
 * a readable ToString form.
 */
namespace Ralvorix.Service.Domain.PerformanceCounters
{
	public class ScanMetric :
		IEntity
	{
        public ScanMetric()
        {
            //AdoNet entity creator requires one.
        }
        
        public ScanMetric(PerformanceMetrics metric, float value)
        {
            Metric = metric;
            Value = value;
        }
        
        /// <summary>
        /// Only the name is stored here; IdentifierId and Identifier stay unset, so ToString prints
        /// the short form until Identifier is assigned.
        /// </summary>
        public ScanMetric(string identifierName, PerformanceMetrics metric, float value)
        {
            Metric = metric;
            Value = value;
            InternalIdentifierName = identifierName;
        }

        public string InternalIdentifierName { get; set; }
		public int Id { get; set; }
        public int PerformanceCountersScanId { get; set; }
        public int? IdentifierId { get; set; }
        public ScanMetricIdentifier Identifier { get; set; }
        public PerformanceMetrics Metric { get; set; }
        public float Value { get; set; }

        /// <summary>
        /// When Identifier is set, the output is Identifier, Metric and Value joined by ": ". The
        /// Identifier part uses that object's ToString, and Value is formatted with the current
        /// culture.
        /// </summary>
        public override string ToString()
        {
            if (Identifier != null)
            {
                return $"{Identifier}: {Metric}: {Value}";
            }
            return $"{Metric}: {Value}";
        }
	}
}
