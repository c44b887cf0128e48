/*
 * Collects the basic installation metrics sent in HandleResultsRequest: install identity, order
 * reference, check-in date, version, asset count, contact, server, database and OS details,
 * license state and key, PCS prerequisite and status readings, and website clicks.
 */
using Ralvorix.Service.Domain.Enums;
using System;

namespace Ralvorix.Service.Domain.Privacy
{
    public class BasicMetrics
    {
        public BasicMetrics()
        {
		}

		public Guid InstallState { get; set; }
		public string OrderReference { get; set; }
		public DateTime LastCheckInDate { get; set; }
		public string CurrentVersion { get; set; }
		public int NrOfAssets { get; set; }
		public string Email { get; set; }
		public string WebServer { get; set; }
		public string Database { get; set; }
		public string OS { get; set; }
		public string LicenseType { get; set; }
		public string LicenseState { get; set; }
        public int InstallationMode { get; set; }
        public string LicenseKey { get; set; }
		public DateTime PCSStart { get; set; }
        /// <summary>
        /// These prerequisite statuses are nullable, so a status can stay null rather than taking
        /// the enum's zero value.
        /// </summary>
        public PrerequisiteResultStatus? PCSWebserverInternetAccess { get; set; }
        public PrerequisiteResultStatus? PCSWebserverTLS { get; set; }
        public PrerequisiteResultStatus? PCSSyncserverInternetAccess { get; set; }
        public PrerequisiteResultStatus? PCSSyncserverTLS { get; set; }
        public int? PCSSyncserverStatus { get; set; }
        public string PCSLSVersion { get; set; }
        public int? PCSLSCloudCapacity { get; set; }
        public int? PCSDatabase { get; set; }
        public int? PCSDatabaseHostedInWin { get; set; }
        public int? PCSDiskSpace { get; set; }
        /// <summary>
        /// PCSStart and PCSEnds are not nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime PCSEnds { get; set; }
        public bool PCSProxySettingsConfigures { get; set; }
        public bool? PCSTLSAutocorrectDone { get; set; }
        public string LicenseFailure { get; set; }
        public string Mode { get; set; }
        /// <summary>
        /// WebsiteClicks has no initializer and stays null until assigned.
        /// </summary>
        public System.Collections.Generic.List<WebsiteClick> WebsiteClicks { get; set; }
    }
}
