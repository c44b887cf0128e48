using System;
using System.Diagnostics.CodeAnalysis;
using ILScanner;
using Ralvorix.Service.Domain.Enums;

namespace Ralvorix.Service.Domain
{
    /// <summary>
    /// Domain entity rebuild according to the HibernatingRhinos posh.
    /// </summary>
    public class SystemConfig : ISystemConfig
    {
        #region Constructors

        /// <summary>
        /// Defaults for a new configuration row, with Wolport set to 7, Reportrefresh set to 1 and
        /// DefaultLanguage set to 1.
        /// </summary>
        public SystemConfig()
        {
            // Initial wake-on-LAN command comes from SG.t. Keep the argument as it is, because the
            // call resolves it to the text.
            Wolcommand = SG.t(1714549842);
            Wolremovepoint = true;
            Firstrun = true;
            Reportrefresh = 1;
            AssetDashboard = false;
            // These three flags default to true, matching the defaults of older configurations.
            UpdateCheck = true; //Default in older versions
            MassEditInfo = true; //Default in older versions
            RenameWorkgroupCredential = true; //Default in older versions
            Wolport = 7;
            DeploymentRunMode = 1;
            DoNotShrinkLogFiles = false;
            ForceHttps = false;
            Showbanner = false;
            Banner = string.Empty;
            Adminlogin = true;
            Showrolechanges = false;
            DefaultLanguage = 1; // 1 = english
            UseFileEncryption = true;
            InstallStatus = InstallStatus.None;
            // Zero means no cloud assets have been blocked or deleted.
            BlockInOnPrem = 0;
        }

        #endregion Constructors

        #region Members

        /// <summary>
        /// Gets or sets the Config.
        /// </summary>
        /// <value>The Config.</value>
        public string Config { get; set; }

        /// <summary>
        /// Gets or sets the Licensekey.
        /// </summary>
        /// <value>The Licensekey.</value>
        public string Licensekey { get; set; }

        /// <summary>
        /// Gets or sets the Datefrom.
        /// </summary>
        /// <value>The Datefrom.</value>
        public string Datefrom { get; set; }

        /// <summary>
        /// Gets or sets the Dateto.
        /// </summary>
        /// <value>The Dateto.</value>
        public string Dateto { get; set; }

        /// <summary>
        /// Gets or sets the Wolcommand.
        /// </summary>
        /// <value>The Wolcommand.</value>
        public string Wolcommand { get; set; }

        /// <summary>
        /// Gets or sets the Wolremovepoint.
        /// </summary>
        /// <value>The Wolremovepoint.</value>
        public bool? Wolremovepoint { get; set; }

        /// <summary>
        /// Gets or sets the Actionpath.
        /// </summary>
        /// <value>The Actionpath.</value>
        public string Actionpath { get; set; }

        /// <summary>
        /// Gets or sets the Trialdateto.
        /// </summary>
        /// <value>The Trialdateto.</value>
        public string Trialdateto { get; set; }

        /// <summary>
        /// Gets or sets the Schemaversion.
        /// </summary>
        /// <value>The Schemaversion.</value>
        public int? Schemaversion { get; set; }

        /// <summary>
        /// Gets or sets the Trialmode.
        /// </summary>
        /// <value>The Trialmode.</value>
        public bool? Trialmode { get; set; }

        /// <summary>
        /// Gets or sets the Firstrun.
        /// </summary>
        /// <value>The Firstrun.</value>
        public bool Firstrun { get; set; }

        /// <summary>
        /// Gets or sets the Reportrefresh.
        /// </summary>
        /// <value>The Reportrefresh.</value>
        public int Reportrefresh { get; set; }

        /// <summary>
        /// Gets or sets the AssetDashboard.
        /// </summary>
        /// <value>The AssetDashboard.</value>
        public bool AssetDashboard { get; set; }

        /// <summary>
        /// Gets or sets if we should check for Ralvorix updates.
        /// </summary>
        /// <value>Ralvorix updates check.</value>
        public bool UpdateCheck { get; set; }

        /// <summary>
        /// Left at DateTime.MinValue until a check is recorded.
        /// </summary>
        public DateTime LastUpdateCheck { get; set; }

        /// <summary>
        /// Gets or sets the Qrcodehostname.
        /// </summary>
        /// <value>The Qrcodehostname.</value>
        public string Qrcodehostname { get; set; }

        /// <summary>
        /// Gets or sets if Asset Radar edit info should be enabled by default.
        /// </summary>
        /// <value>Asset Radar edit info.</value>
        public bool MassEditInfo { get; set; }

        /// <summary>
        /// Gets or sets the RenameWorkgroupCredential.
        /// </summary>
        /// <value>The RenameWorkgroupCredential.</value>
        public bool RenameWorkgroupCredential { get; set; }

        /// <summary>
        /// Gets or sets the Wolport.
        /// </summary>
        /// <value>The Wolport.</value>
        public int Wolport { get; set; }

        /// <summary>
        /// Gets or sets the default share for new packages.
        /// </summary>
        /// <value>The Default Package Share.</value>
        public string DefaultPackageShare { get; set; }

        /// <summary>
        /// Holds the version of the lspush installer that is delivered with Ralvorix
        /// </summary>
        public string LatestLspushVersion { get; set; }

        /// <summary>
        /// Holds the username of the default share for new packages.
        /// </summary>
        /// <value>The Default Package Share Username.</value>
        public string DefaultShareUsername { get; set; }

        /// <summary>
        /// Stored alongside DefaultShareUsername for the default package share.
        /// </summary>
        public string DefaultSharePassword { get; set; }

        /// <summary>
        /// Gets or sets the assetState.
        /// </summary>
        /// <value>The Asset State.</value>
        public string AssetState { get; set; }

        /// <summary>
        /// Gets or sets the DeploymentRunMode.
        /// </summary>
        /// <value>Default actions start modes</value>
        public int? DeploymentRunMode { get; set; }

        /// <summary>
        /// Don't shrink new log files in database.
        /// </summary>
        public bool DoNotShrinkLogFiles { get; set; }

        /// <summary>
        /// Gets or sets the ForceHttps.
        /// </summary>
        /// <value>The Force Https</value>
        public bool? ForceHttps { get; set; }

        /// <summary>
        /// Gets or sets the Showbanner.
        /// </summary>
        /// <value>The Showbanner.</value>
        public bool? Showbanner { get; set; }

        /// <summary>
        /// Gets or sets the Banner.
        /// </summary>
        /// <value>The Banner.</value>
        public string Banner { get; set; }

        /// <summary>
        /// Gets or sets the Adminlogin.
        /// </summary>
        /// <value>The Adminlogin.</value>
        public bool? Adminlogin { get; set; }
        /// <summary>
        /// used to know if the agents lea trial is enabled or not
        /// </summary>
        public int? Agentstrialmode { get; set; }

        /// <summary>
        /// Gets or sets the agents end-user license agreement trial date.
        /// </summary>
        /// <value>The Agentstrialdateto.</value>
        public string Agentstrialdateto { get; set; }

        /// <summary>
        /// Determines what people from outside your network are allowed to do 
        /// </summary>
        public string WebsiteAccess { get; set; }

        /// <summary>
        /// Show "changes" for user roles
        /// </summary>
        public bool Showrolechanges { get; set; }

        /// <summary>
        /// To remember the hashcode value of the default share key in the systemconfig
        /// </summary>
        public int? DefaultShareKeyHash { get; set; }

        /// <summary>
        /// Gets or sets the default language.
        /// </summary>
        /// <value>Default language</value>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        public int DefaultLanguage { get; set; }

        /// <summary>
        /// Used to keep track of the status on the updating of the Commonly Configured Software expressions
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        public int? LanguageUpdate { get; set; }

        /// <summary>
        /// Used to keep track of which server is currently updating this DB to avoid updating this DB concurrently on multiple servers. 
        /// </summary>
        public string ServerCurrentlyUpdating { get; set; }

        /// <summary>
        /// Nullable flag, where null leaves the rebuild request unset.
        /// </summary>
        public bool? RebuildTicketIndex { get; set; }

        public bool? RebuildKbIndex { get; set; }

        /// <summary>
        /// Defaults to true in the constructor.
        /// </summary>
        public bool UseFileEncryption { get; set; }

        /// <summary>
        /// Represents the Ralvorix Agent Client
        /// </summary>
        public string LatestLsAgentClientVersion { get; set; }

        /// <summary>
        /// Have the Ralvorix EULA and DPA been accepted?
        /// </summary>
        public NegotiatedTerms? NegotiatedTerms { get; set; }

        /// <summary>
        /// Administrator account name stored with this configuration.
        /// </summary>
        public string AdminUserName { get; set; }

        public string AdminPassword { get; set; }

        /// <summary>
        /// Nullable hash kept beside AdminPassword. Null means no hash has been stored.
        /// </summary>
        public int? AdminPasswordHash { get; set; }

        /// <summary>
        /// Has the installation proccess finished.
        /// </summary>
        public InstallStatus InstallStatus { get; set; }

        /// <summary>
        /// Have we blocked or deleted one or more cloud assets
        /// in a Ralvorix On-Premise environment.
        /// </summary>
        public int BlockInOnPrem { get; set; }
        #endregion Members
    }
}
