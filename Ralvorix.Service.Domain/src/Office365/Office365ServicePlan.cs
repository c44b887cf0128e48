/*
 * Plain record for one service plan, linked to its license through LicenseId; the empty
 * constructor does no setup.
 */
using System;

namespace Ralvorix.Service.Domain.Office365
{
	public class Office365ServicePlan : IEntity
	{
		//conversion factory
		public Office365ServicePlan()
		{
		}

		public int Id { get; set; }
		public Guid ServicePlanId { get; set; }
		public int LicenseId { get; set; }
		public string ServicePlanName { get; set; }
		public string ProvisioningStatus { get; set; }
		public string AppliesTo { get; set; }
	}
}
