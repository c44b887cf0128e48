namespace Ralvorix.Service.Domain.vCenter
{
	/// <summary>
	/// Datastore cluster storage DRS
	/// </summary>
	public class DatastoreClusterStorageDrs : IEntity
	{
		/// <inheritdoc cref="IEntity" />
		public int Id { get; set; }

		/// <summary>
		/// Enabled
		/// </summary>
		public bool? Enabled { get; set; } = false;

		/// <summary>
		/// Default VM behaviour
		/// </summary>
		public string DefaultVmBehaviour { get; set; }

		/// <summary>
		/// Load balance interval
		/// </summary>
		public int? LoadBalanceInterval { get; set; }

		/// <summary>
		/// Default intra VM affinity
		/// </summary>
		public bool? DefaultIntraVmAffinity { get; set; }

		/// <summary>
		/// Storage DRS I/O load balance enabled
		/// </summary>
		public bool? IoLoadBalanceEnabled { get; set; } = false;

		/// <summary>
		/// Space utilization threshold
		/// </summary>
		public int? SpaceUtilizationThreshold { get; set; }

		/// <summary>
		/// Min space utilization difference
		/// </summary>
		public int? MinSpaceUtilizationDifference { get; set; }

		/// <summary>
		/// I/O latency treshold
		/// </summary>
		public int? IoLatencyThreshold { get; set; }

		/// <summary>
		/// I/O load imbalance threshold
		/// </summary>
		public int? IoLoadImbalanceThreshold { get; set; }
	}
}
