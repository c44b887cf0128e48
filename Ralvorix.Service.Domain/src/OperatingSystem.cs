/*
 * Stores the operating system details recorded for one asset, linked by AssetId, as a flat set of
 * mostly nullable properties.
 */
using System;
using Ralvorix.Service.Utilities.DateSources;

namespace Ralvorix.Service.Domain
{
	/// <summary>
	/// Its name matches System.OperatingSystem; inside this namespace the short name resolves to
	/// this class, so code that needs the framework type must write it fully qualified.
	/// </summary>
	public class OperatingSystem
	{
		//Conversion factory
		public OperatingSystem()
		{
			// Lastchanged is set to the database time at construction, so a new instance carries a
			// timestamp without the caller setting one; being a non-nullable DateTime it can never
			// be null.
			Lastchanged = DateTimeServiceHelper.GetDatabaseDateTime();
		}

		//Database
		public int Osid { get; set; }
		public int AssetId { get; set; }
		public string BuildType { get; set; }
		public string Caption { get; set; }
		public string Codeset { get; set; }
		public string Countrycode { get; set; }
		/// <summary>
		/// Most numeric fields are nullable decimals, so a missing value stays null instead of
		/// turning into zero.
		/// </summary>
		public decimal? Currenttimezone { get; set; }
		public bool? DataExecutionPrevention32BitApplications { get; set; }
		public bool? DataExecutionPreventionAvailable { get; set; }
		public bool? DataExecutionPreventionDrivers { get; set; }
		public decimal? DataExecutionPreventionSupportpolicy { get; set; }
		public bool? Debug { get; set; }
		public decimal? EncryptionLevel { get; set; }
		public int? ForegroundApplicationBoost { get; set; }
		public DateTime? InstallDate { get; set; }
		public bool? LargeSystemCache { get; set; }
		public decimal? MaxProcessMemorySize { get; set; }
		public decimal? NumberOfLicensedUsers { get; set; }
		public string Organization { get; set; }
		public decimal? OsLanguage { get; set; }
		public decimal? OsProductSuite { get; set; }
		public decimal? OsType { get; set; }
		public string OtherTypeDescription { get; set; }
		public string PlusProductId { get; set; }
		public string PlusVersionNumber { get; set; }
		public decimal? ProductType { get; set; }
		public string RegisteredUser { get; set; }
		public string SerialNumber { get; set; }
		public decimal? ServicePackMajorVersion { get; set; }
		public decimal? ServicePackMinorVersion { get; set; }
		public decimal? SizeStoredInPagingFiles { get; set; }
		public decimal? Suitemask { get; set; }
		public string SystemDevice { get; set; }
		public string SystemDrive { get; set; }
		public decimal? TotalVirtualMemorysize { get; set; }
		public decimal? TotalVisibleMemorySize { get; set; }
		public string Version { get; set; }
		public string WindowsDirectory { get; set; }
		public DateTime Lastchanged { get; set; }
	}
}
