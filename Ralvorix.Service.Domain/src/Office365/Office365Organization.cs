/*
 * Holds the details of one Office 365 tenant together with its domains, users, groups, mailboxes,
 * licenses, assigned plans, contacts and ActiveSync devices; Office365ScanResult in this document
 * gathers these objects in its Organizations list.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Office365
{
	public class Office365Organization : IEntity
	{
		//conversion factory
		public List<Office365Domain> Domains { get; set; } = new List<Office365Domain>();
		public List<Office365User> Users { get; set; } = new List<Office365User>();
		public List<Office365Group> Groups { get; set; } = new List<Office365Group>();
		public List<Office365Mailbox> Mailboxes { get; set; } = new List<Office365Mailbox>();
		public List<Office365License> Licenses { get; set; } = new List<Office365License>();
		public List<Office365AssignedPlan> AssignedPlans { get; set; } = new List<Office365AssignedPlan>();
		public List<Office365Contact> Contacts { get; set; } = new List<Office365Contact>();
		public List<Office365ActiveSyncDevice> ActiveSyncDevices { get; set; } = new List<Office365ActiveSyncDevice>();

		public int Id { get; set; }
		public Guid TenantId { get; set; }
		public string Displayname { get; set; }
		public string Country { get; set; }
		public string City { get; set; }
		public string CountryName { get; set; }
		public string PostalCode { get; set; }
		public string State { get; set; }
		public string Street { get; set; }
		public string TelephoneNumber { get; set; }
		/// <summary>
		/// Nullable, so an unknown sync time or sync state stays apart from a real time or an
		/// explicit false.
		/// </summary>
		public DateTime? CompanyLastDirSyncTime { get; set; }
		public bool? DirSyncEnabled { get; set; }
	}
}
