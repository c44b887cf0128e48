using System.Collections.Generic;

namespace Ralvorix.Service.Domain.vCenter
{
	/// <summary>
	/// Datastore cluster DRS VM override
	/// </summary>
	public class DatastoreClusterDrsVmOverride : IEntity
	{
		/// <inheritdoc cref="IEntity" />
		public int Id { get; set; }

		/// <summary>
		/// Foreign key - datastore cluster id
		/// </summary>
		public int DatastoreClusterId { get; set; }

		/// <summary>
		/// Child relationship
		/// </summary>
		public List<VirtualMachine> VirtualMachines { get; set; }

		/// <summary>
		/// Enabled
		/// </summary>
		public bool? Enabled { get; set; }

		/// <summary>
		/// Behaviour
		/// </summary>
		public string Behaviour { get; set; }

		/// <summary>
		/// Intra VM affinity
		/// </summary>
		public bool? IntraVmAffinity { get; set; }

		/// <summary>
		/// Intra VM anti affinity
		/// </summary>
		public string IntraVmAntiAffinity { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public DatastoreClusterDrsVmOverride()
        {
			// VirtualMachines is created in the constructor so it is never null on a new object.
			VirtualMachines = new List<VirtualMachine>();
        }
	}
}
