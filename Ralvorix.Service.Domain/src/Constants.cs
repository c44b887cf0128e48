/*
 * Gathers fixed text and numbers used across the service: product and cloud display names,
 * messages, LDAP and SNMP values and section names. Nested static classes add per-product names,
 * descriptions and macOS plist identifiers. Some members are const and others static readonly.
 * Several readonly strings are built by joining earlier ones, so their order in the class matters.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ralvorix.Service.Domain
{
    [ExcludeFromCodeCoverage]
    public static class Constants
    {
        /// <summary>
        /// The {0} placeholder is filled through string.Format with one argument. Because this is
        /// const, it can also be used where a constant expression is required, such as an attribute
        /// argument.
        /// </summary>
        public const string SkipDueToMigrating = "Skipping {0} scanning due to migrating to Network Discovery.";

        public static readonly string CloudPlatform = "Ralvorix Cloud";
        public static readonly string CloudPlatformSite = "Cloud Site";
        /// <summary>
        /// Static readonly fields are initialized in the order they are written, so
        /// CloudPlatformSite must stay above these two. In this order they become "a Cloud Site"
        /// and "the Cloud Site". If it were moved below them, they would be just "a " and "the ".
        /// </summary>
        public static readonly string CloudPlatformSiteAndNonParticularNoun = "a " + CloudPlatformSite;
        public static readonly string CloudPlatformSiteAndParticularNoun = "the " + CloudPlatformSite;
        public static readonly string CloudPlatformPage = "Cloud Site Home";
        public static readonly string CloudAbbreviation = "Ralvorix Cloud";

        public static readonly string ConsumerName = "Ralvorix Site";
        public static readonly string CloudConfigurationSettings = "Bot - Cloud Configuration";
        public static readonly string CloudConfigurationPublicSettings = "Bot - Cloud Configuration (Public)";
        /// <summary>
        /// Built from CloudPlatform during type initialization, giving "Unable to sync data from
        /// the Ralvorix Cloud.". The same ordering rule applies to the feedback message below and
        /// CloudAbbreviation.
        /// </summary>
        public static readonly string UnableToSyncWithCloudPlatformMessage =
            "Unable to sync data from the " + CloudPlatform + ".";

        public static readonly string CloudFeedbackMessage =
            "The error has been sent to Support. For more information, please visit the " + CloudAbbreviation + ".";

        public static readonly string ServiceName = "Ralvorix Service";

        public const string MicrosoftEntraIdDisplayName = "Microsoft Entra ID (Azure Active Directory)";
        public static readonly string LdapProtocolPrefix = "LDAP://";
        /// <summary>
        /// 389 is the standard port for plain LDAP.
        /// </summary>
        public static readonly int DefaultLdapPort = 389;
        public static readonly int LdapServerUnavailableErrorCode = 81;
        public static readonly string SnmpErrorMessage = "SNMP error response.";
        /// <summary>
        /// Begins with the full text of SnmpErrorMessage and then adds a printer-specific hint.
        /// </summary>
        public static readonly string SnmpCiscoErrorMessage = "SNMP error response. This printer might be blocking SNMP requests from non-Cisco sources - https://www.cisco.com/c/en/us/td/docs/wireless/access_point/17-12/configuration/guide/b_cg_17_12/b_cg_17_12_chapter_01011001.html";
        public const string ProductName = "Ralvorix";
        public static readonly string LsAgentUser = "_LsAgent";
        public static readonly string LsPushUser = "_LsPush";
        /// <summary>
        /// Holds the same text as MsStoreAppSection below. They are separate fields, so changing
        /// one leaves the other unchanged.
        /// </summary>
        public static readonly string MsStoreColumn = "MicrosoftStoreApps";
        public static readonly string SystemDriversSection = "SystemDrivers";
        public static readonly string PnpSignedDriversSection = "PnpSignedDrivers";
        public static readonly string PrinterDriversSection = "PrinterDrivers";
        public static readonly string CertificatesSection = "Certificates";
        public static readonly string MsStoreAppSection = "MicrosoftStoreApps";
        /// <summary>
        /// A single dash stands for an empty value, instead of null or an empty string.
        /// </summary>
        public static readonly string EmptyCpe = "-";
        
        /// <summary>
        /// Nested static classes group the constants for each product, so callers write
        /// Constants.ITAgentDiscovery.Name and the like. The MacPlist values are reverse-domain
        /// identifiers.
        /// </summary>
        public static class ITAgentDiscovery
        {
            public const string Name = "IT Agent Discovery";
            public const string FullName = "Ralvorix IT Agent Discovery";

            public const string Description =
                "Ralvorix IT Agent Discovery tracks the details of a single computer and sends this data directly to your " +
                "Ralvorix Site.";

            public static class ItAgent
            {
                public const string MacPlist = "com.ralvorix.itagentdiscovery.itagent";
            }

            public static class Update
            {
                public const string MacPlist = "com.ralvorix.itagentdiscovery.update";
            }
        }
        
        public static class LsAgent
        {
            public const string Description = "Ralvorix LsAgent tracks the details of a single computer.";
        }

        public static class NetworkDiscovery
        {
            public const string Name = "Network Discovery";
            public const string FullName = "Ralvorix Network Discovery";

            public const string Description =
                "Discover all assets in your network using Ralvorix Network Discovery. This makes use of remote discovery to retrieve asset details on IT and OT assets in your network.";

            public static class Update
            {
                public const string MacPlist = "com.ralvorix.networkdiscovery.update";
            }
        }

        /// <summary>
        /// The status values are upper-case words, so any ordinal comparison against them must use
        /// the same casing.
        /// </summary>
        public static class NetworkDiscoveryMigration
        {
            public static class Status
            {
                public const string Notified = "NOTIFIED";
                public const string Started = "STARTED";
                public const string Finished = "FINISHED";
            }
        }

        /// <summary>
        /// Both values repeat the text of ConsumerName as separate literals instead of referring to
        /// it, so changing one does not change the others.
        /// </summary>
        public static class Sites
        {
            public const string Name = "Ralvorix Site";
            public const string InstanceName = "Ralvorix Site";
        }
    }
}
