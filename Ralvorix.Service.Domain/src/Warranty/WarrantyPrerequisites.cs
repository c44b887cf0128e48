using Ralvorix.Service.Domain.Enums;
using System;

namespace Ralvorix.Service.Domain.Warranty
{
	/// <summary>
	/// Outcome of the warranty prerequisite checks run from one server.
	/// </summary>
	public class WarrantyPrerequisites : IPrerequisitesCheck
	{
		public WarrantyPrerequisites()
		{
			
		}
		/// <summary>
		/// Primary key
		/// </summary>
		public int WarrantyPrerequisitesCheckId { get; set; }

		/// <summary>
		/// Name of server where test were executed from
		/// </summary>
		public string ServerName { get; set; }

		/// <summary>
		/// Does server have direct access to the internet
		/// </summary>
		/// [TEST_FAIL, TEST_PASS, ToDo /* Not done */]
		public PrerequisiteResultStatus HasInternetAccess { get; set; }

		/// <summary>
		/// Time Of prerequisites test started.
		/// </summary>
		public DateTime CheckStarted { get; set; }

		public bool IsFinished()
		{
			if (HasInternetAccess.Equals(PrerequisiteResultStatus.ToDo))
				return false;
			return true;
		}
		/// <summary>
		/// Checks if the prerequisite assesment to show the website is finished.
		/// </summary>
		/// <returns>Always false</returns>
		public bool IsWebsiteFinished()
		{
			// Constant false, so callers waiting on website readiness never get a true from this
			// class.
			return false;   //We do not have any prerequisites for the website yet.
		}

	}
}
