using System.Collections.Generic;

namespace Ralvorix.Service.Domain.vCenter
{
	/// <summary>
	/// Vmware datacenter
	/// </summary>
	public class DataCenter : IEntity
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DataCenter()
		{
			// Child lists start empty, so code adding children never has to check for null.
			Datastores = new List<Datastore>();
			DatastoreClusters = new List<DatastoreCluster>();
			Hosts = new List<Esxi>();
			HostClusters = new List<EsxiCluster>();
		}

		/// <inheritdoc cref="IEntity" />
		public int Id { get; set; }

		/// <summary>
		/// Foreign key - vcenter id
		/// </summary>
		public int VcenterId { get; set; }

		/// <summary>
		/// Internal vcenter key
		/// </summary>
		public string InternalKey { get; set; }

		/// <summary>
		/// Name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Child relationship
		/// </summary>
		public List<Datastore> Datastores { get; set; }

		/// <summary>
		/// Child relationship
		/// </summary>
		public List<DatastoreCluster> DatastoreClusters { get; set; }

		/// <summary>
		/// Child relationship
		/// </summary>
		public List<Esxi> Hosts { get; set; }

		/// <summary>
		/// Child relationship
		/// </summary>
		public List<EsxiCluster> HostClusters { get; set; }
	}
}
