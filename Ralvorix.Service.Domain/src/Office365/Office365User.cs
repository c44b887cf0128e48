/*
 * Carries the attributes of one Office 365 user, linked to its tenant through OrganizationId,
 * along with the plans assigned to that user.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Office365
{
	public class Office365User : IEntity
	{
		/// <summary>
		/// Defaults to an empty string rather than null, so code that reads the principal name gets
		/// a usable string unless a caller sets null; the other string properties start as null.
		/// </summary>
		public string UserPrincipalName { get; set; } = string.Empty;

		//conversion factory
		public Office365User()
		{
			// The plan list is created here, so it is never null right after construction and
			// plans can be added at once.
			AssignedPlans = new List<Office365AssignedPlan>();
		}

		public int Id { get; set; }
		public Guid ObjectId { get; set; }
		public int OrganizationId { get; set; }
		public string DisplayName { get; set; }
		public string Mail { get; set; }
		/// <summary>
		/// Nullable flags such as this one keep an unknown state apart from an explicit false.
		/// </summary>
		public bool? AccountEnabled { get; set; }
		public string AgeGroup { get; set; }
		public string City { get; set; }
		public string Company { get; set; }
		public string ConsentProvidedForMinor { get; set; }
		public string CreationType { get; set; }
		public string Department { get; set; }
		public bool? DirSyncEnabled { get; set; }
		public string FacsimileTelephoneNumber { get; set; }
		public string GivenName { get; set; }
		public bool? IsCompromised { get; set; }
		public string ImmutableId { get; set; }
		public bool? IsGlobalAdministrator { get; set; }
		public bool? IsLicensed { get; set; }
		public string JobTitle { get; set; }
		public DateTime? LastDirSyncTime { get; set; }
		public string LegalAgeGroupClassification { get; set; }
		public string MailNickName { get; set; }
		public string Mobile { get; set; }
		public string OnPremisesSecurityIdentifier { get; set; }
		public string OtherMails { get; set; }
		public string PasswordPolicies { get; set; }
		public string PasswordProfile { get; set; }
		public string PhysicalDeliveryOfficeName { get; set; }
		public string PostalCode { get; set; }
		public string PreferredLanguage { get; set; }
		public DateTime? RefreshTokensValidFromDateTime { get; set; }
		public string State { get; set; }
		public string Street { get; set; }
		public string Surname { get; set; }
		public string TelephoneNumber { get; set; }
		public string UsageLocation { get; set; }
		public string UserType { get; set; }
		/// <summary>
		/// The manager is stored as a plain principal-name string, not as a reference to another
		/// Office365User, so finding the manager means matching on UserPrincipalName.
		/// </summary>
		public string ManagerUpn { get; set; }
		public string DistinguishedName { get; set; }
		public bool? ResetPasswordOnNextLogon { get; set; }
		public List<Office365AssignedPlan> AssignedPlans { get; set; }
		public string Name { get; set; }
	}
}
