using System.Collections.Generic;

namespace Ralvorix.Service.Domain.vCenter
{
	/// <summary>
	/// Vmware datastore cluster
	/// </summary>
	public class DatastoreCluster : IEntity
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DatastoreCluster()
		{
			// Datastores and both DRS rule lists start empty; DatastoreClusterStorageDrs stays
			// null until it is set.
			Datastores = new List<Datastore>();
			DatastoreClusterDrsPodConfigRules = new List<DatastoreClusterDrsPodConfigRule>();
			DatastoreClusterDrsVmOverrides = new List<DatastoreClusterDrsVmOverride>();
		}

		/// <inheritdoc cref="IEntity" />
		public int Id { get; set; }

		/// <summary>
		/// Foreign key - Datacenter id
		/// </summary>
		public int DatacenterId { get; set; }

		/// <summary>
		/// Internal vcenter key
		/// </summary>
		public string InternalKey { get; set; }

		/// <summary>
		/// Name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Capacity
		/// </summary>
		public long Capacity { get; set; }

		/// <summary>
		/// Free space
		/// </summary>
		public long FreeSpace { get; set; }

		/// <summary>
		/// Child relationship
		/// </summary>
		public DatastoreClusterStorageDrs DatastoreClusterStorageDrs { get; set; }

		/// <summary>
		/// Child relationship
		/// </summary>
		public List<Datastore> Datastores { get; set; }

		/// <summary>
		/// Child relationship
		/// </summary>
		public List<DatastoreClusterDrsPodConfigRule> DatastoreClusterDrsPodConfigRules { get; set; }

		/// <summary>
		/// Child relationship
		/// </summary>
		public List<DatastoreClusterDrsVmOverride> DatastoreClusterDrsVmOverrides { get; set; }

	}
}
