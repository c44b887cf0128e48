using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Domain.vCenter
{
	/// <summary>
	/// Vmware datastore
	/// </summary>
	public class Datastore : IEntity
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public Datastore()
		{
			// Disks starts empty for the same reason as the other vCenter child lists.
			Disks = new List<VmwareDisk>();
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="ds">Datastore</param>
		public Datastore(Datastore ds)
		{
			// Id, HostId and Host are not copied, so the copy has no identity or host yet and can
			// be saved as a new row.
			InternalKey = ds.InternalKey;
			DatacenterId = ds.DatacenterId;
			DatastoreClusterId = ds.DatastoreClusterId;
			// Disks are copied one by one through the VmwareDisk copy constructor; a null source
			// list becomes an empty list.
			Disks = ds.Disks?.Select(disk => new VmwareDisk(disk)).ToList() ?? new List<VmwareDisk>();
			Uncommitted = ds.Uncommitted;
			Accessible = ds.Accessible;
			MultipleHostAccess = ds.MultipleHostAccess;
			Type = ds.Type;
			MaintenanceMode = ds.MaintenanceMode;
			MaxPhysicalRdmFileSize = ds.MaxPhysicalRdmFileSize;
			MaxVirtualDiskCapacity = ds.MaxVirtualDiskCapacity;
			MaxVirtualRdmFileSize = ds.MaxVirtualRdmFileSize;
			MaxFileSize = ds.MaxFileSize;
			MaxMemoryFileSize = ds.MaxMemoryFileSize;
			Timestamp = ds.Timestamp;
		}

		/// <inheritdoc cref="IEntity" />
		public int Id { get; set; }

		/// <summary>
		/// Foreign key - host id
		/// </summary>
		public int? HostId { get; set; }

		/// <summary>
		/// Relationship
		/// </summary>
		public Esxi Host { get; set; }

		/// <summary>
		/// Internal vcenter key
		/// </summary>
		public string InternalKey { get; set; }

		/// <summary>
		/// Foreign key - datacenter id
		/// </summary>
		public int? DatacenterId { get; set; }

		/// <summary>
		/// Foreign key - datastore cluster id
		/// </summary>
		public int? DatastoreClusterId { get; set; }

		/// <summary>
		/// Child relationship
		/// </summary>
		public List<VmwareDisk> Disks { get; set; }

		/// <summary>
		/// Uncommitted space
		/// </summary>
		public long? Uncommitted { get; set; }

		/// <summary>
		/// Accessible
		/// </summary>
		public bool? Accessible { get; set; }

		/// <summary>
		/// Multiple host access
		/// </summary>
		public bool? MultipleHostAccess { get; set; }

		/// <summary>
		/// Type
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// Maintenance mode
		/// </summary>
		public string MaintenanceMode { get; set; }

		/// <summary>
		/// Max physical RDM file size
		/// </summary>
		public long? MaxPhysicalRdmFileSize { get; set; }

		/// <summary>
		/// Max virtual RDM file size
		/// </summary>
		public long? MaxVirtualRdmFileSize { get; set; }

		/// <summary>
		/// Max file size
		/// </summary>
		public long? MaxFileSize { get; set; }

		/// <summary>
		/// Max virtual disk capacity
		/// </summary>
		public long? MaxVirtualDiskCapacity { get; set; }

		/// <summary>
		/// Max memory file size
		/// </summary>
		public long? MaxMemoryFileSize { get; set; }

		/// <summary>
		/// Timestamp
		/// </summary>
		public DateTime? Timestamp { get; set; }
	}
}
