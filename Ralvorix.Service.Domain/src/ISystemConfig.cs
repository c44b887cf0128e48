/*
 * System-wide settings as read-write properties, mixing nullable and non-nullable types.
 */
using System;

namespace Ralvorix.Service.Domain
{
    public interface ISystemConfig
    {
        string Actionpath { get; set; }
        /// <summary>
        /// Members typed bool? and int? can be null, so readers must handle a missing value, while
        /// plain bool and int members hold false and 0 when never assigned.
        /// </summary>
        bool? Adminlogin { get; set; }
        string Agentstrialdateto { get; set; }
        int? Agentstrialmode { get; set; }
        bool AssetDashboard { get; set; }
        string AssetState { get; set; }
        string Banner { get; set; }
        string Config { get; set; }
        /// <summary>
        /// Datefrom, Dateto, Trialdateto and Agentstrialdateto are typed as strings, so they carry
        /// no date validation of their own.
        /// </summary>
        string Datefrom { get; set; }
        string Dateto { get; set; }
        int DefaultLanguage { get; set; }
        string DefaultPackageShare { get; set; }
        int? DefaultShareKeyHash { get; set; }
        string DefaultSharePassword { get; set; }
        string DefaultShareUsername { get; set; }
        int? DeploymentRunMode { get; set; }
        bool DoNotShrinkLogFiles { get; set; }
        bool Firstrun { get; set; }
        bool? ForceHttps { get; set; }
        int? LanguageUpdate { get; set; }
        /// <summary>
        /// LastUpdateCheck alone uses DateTime, a non-nullable value that holds DateTime.MinValue
        /// when never set.
        /// </summary>
        DateTime LastUpdateCheck { get; set; }
        string LatestLsAgentClientVersion { get; set; }
        string LatestLspushVersion { get; set; }
        string Licensekey { get; set; }
        bool MassEditInfo { get; set; }
        string Qrcodehostname { get; set; }
        bool? RebuildKbIndex { get; set; }
        bool? RebuildTicketIndex { get; set; }
        bool RenameWorkgroupCredential { get; set; }
        int Reportrefresh { get; set; }
        int? Schemaversion { get; set; }
        string ServerCurrentlyUpdating { get; set; }
        bool? Showbanner { get; set; }
        bool Showrolechanges { get; set; }
        string Trialdateto { get; set; }
        bool? Trialmode { get; set; }
        bool UpdateCheck { get; set; }
        bool UseFileEncryption { get; set; }
        string WebsiteAccess { get; set; }
        string Wolcommand { get; set; }
        int Wolport { get; set; }
        bool? Wolremovepoint { get; set; }
    }
}
