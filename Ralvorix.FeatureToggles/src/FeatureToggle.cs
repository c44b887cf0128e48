using System;
using System.Collections.Generic;
using System.Configuration;

namespace Ralvorix.FeatureToggles
{
    public sealed class FeatureToggle
    {
        private const string ServiceName = "Service";
        private const string WebsiteName = "Website";

        /// <summary>
        /// Each static toggle property is expression-bodied, so every read constructs a fresh
        /// instance and re-reads configuration; only the first instance per key is kept in AllFeatureToggles. Positional
        /// arguments after description fill components and then fixVersion.
        /// </summary>
        public static FeatureToggle MsGraphAzureAd => new FeatureToggle(
            key: "MsGraph-AzureAD",
            internalProperty: nameof(FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled),
            description: "Microsoft Entra ID (Azure Active Directory) Graph scanning.",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website,
             "9.4.0",
            enabledByDefault: true);

        public static FeatureToggle UseCompareDatasetsV2 => new FeatureToggle(
            key: "UseCompareDatasetsV2",
            internalProperty: nameof(FeatureTogglesProvider.UseCompareDatasetsV2),
            description: "Used for comparing datasets for sending data to ITADP.",
            FeatureToggles.Components.Service,
            "8.3.100",
            enabledByDefault: true);

        public static FeatureToggle ScanQueueStuck_LogThreads => new FeatureToggle(
            key: "ScanQueueStuck-LogThreads",
            internalProperty: nameof(FeatureTogglesProvider.IsScanQueueStuckLogThreadsEnabled),
            description: "Log status of all process, computer scanning and Ip scanning threads every hour and on service shutdown.",
            FeatureToggles.Components.Service);

        public static FeatureToggle ScanQueueStuck_Restart => new FeatureToggle(
            key: "ScanQueueStuck-Restart",
            internalProperty: nameof(FeatureTogglesProvider.IsScanQueueStuckRestartEnabled),
            description: "Detect when scanning queue is stuck and force a service restart when it occurs.",
            FeatureToggles.Components.Service);

        public static FeatureToggle ScanQueueStuck_AbortThreads => new FeatureToggle(
            key: "ScanQueueStuck-AbortThreads",
            internalProperty: nameof(FeatureTogglesProvider.IsScanQueueStuckAbortThreadsEnabled),
            description: "When a scan thread is taking too long to finish, abort it.",
            FeatureToggles.Components.Service);

        public static FeatureToggle CloudScanningCredentialEncryption => new FeatureToggle(
            key: "CloudScanningCredentialEncryption",
            internalProperty: nameof(FeatureTogglesProvider.IsCloudScanningCredentialEncryptionEnabled),
            description: "Allows for encrypting/decrypting scanning credentials sent from cloud",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website,
            "10.3",
            enabledByDefault: true);

        public static FeatureToggle CredentialfullFingerprinting => new FeatureToggle(
            key: "CredentialfullFingerprinting",
            internalProperty: nameof(FeatureTogglesProvider.IsCredentialfullFingerprintingEnabled),
            description: "Allows for gathering/sending credentialfull fingerprints to recognition API",
            FeatureToggles.Components.Service,
            "9.2.0",
            enabledByDefault: true);

        public static FeatureToggle OtScanning => new FeatureToggle(
            key: "OtScanning",
            internalProperty: nameof(FeatureTogglesProvider.IsOtScanningEnabled),
            description: "Allows for viewing/scanning of OT devices",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website);

        public static FeatureToggle Monitoring => new FeatureToggle(
            key: "Monitoring",
            internalProperty: nameof(FeatureTogglesProvider.IsMonitoringEnabled),
            description: "Allows for scanner to send telemetry data",
            FeatureToggles.Components.Service);

        public static FeatureToggle ProductivityDisplays => new FeatureToggle(
            key: "ProductivityDisplays",
            internalProperty: nameof(FeatureTogglesProvider.IsProductivityDisplaysEnabled),
            description: "Allows scanning of extended data for certain monitors (Productivity Displays)",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website,
            "9.4.0",
            enabledByDefault: true);

        public static FeatureToggle ImproveLinkToCloud => new FeatureToggle(
            key: "ImproveLinkToCloud",
            internalProperty: nameof(FeatureTogglesProvider.IsImproveLinkToCloudEnabled),
            description: "Improved the usability to link the onprem to cloud",
            FeatureToggles.Components.Website,
            "9.4.0",
            enabledByDefault: true);

        public static FeatureToggle UseFingV3 => new FeatureToggle(
            key: "UseFingV3",
            internalProperty: nameof(FeatureTogglesProvider.IsFingV3Enabled),
            description: "Fing V3: catalog brand, catalog model, and catalog os",
            FeatureToggles.Components.Service,
            "10.2.0",
            enabledByDefault: true);

        public static FeatureToggle CatalogSoftware => new FeatureToggle(
            key: "CatalogSoftware",
            internalProperty: nameof(FeatureTogglesProvider.IsCatalogSoftwareEnabled),
            description: "Fing V3: catalog software (normalization)",
            FeatureToggles.Components.Service,
             "10.2.0",
            enabledByDefault: true);

        /// <summary>
        /// An empty fixVersion is passed explicitly here only to reach the enabledByDefault
        /// argument positionally. It has the same effect as omitting it.
        /// </summary>
        public static FeatureToggle LsAgentGroupUpdate => new FeatureToggle(
            key: "LsAgentGroupUpdate",
            internalProperty: nameof(FeatureTogglesProvider.IsLsAgentGroupUpdateEnabled),
            description: "Set auto-update functionality per LsAgent group",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website,
            string.Empty,
            enabledByDefault: true);

        public static FeatureToggle AdGroupsCleanup => new FeatureToggle(
            key: "AdGroupsCleanup",
            internalProperty: nameof(FeatureTogglesProvider.IsAdGroupsCleanupEnabled),
            description: "AD and Microsoft Entra ID (Azure Active Directory) groups no longer found will be cleaned up",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website,
            string.Empty,
            enabledByDefault: true);

        public static FeatureToggle CloudAwareness => new FeatureToggle(
            key: "CloudAwareness",
            internalProperty: nameof(FeatureTogglesProvider.IsCloudAwarenessEnabled),
            description: "Menu will contain links either providing data concerning cloud or linking directly to cloud pages",
            FeatureToggles.Components.Website,
            string.Empty,
            enabledByDefault: true);

        public static FeatureToggle Laps => new FeatureToggle(
            key: "Laps",
            internalProperty: nameof(FeatureTogglesProvider.IsLapsEnabled),
            description: "Adds LAPS authentication as a new credential type",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website,
            string.Empty,
            enabledByDefault: true);

        public static FeatureToggle AvoidUseFullSyncService => new FeatureToggle(
            key: "AvoidUseFullSyncService",
            internalProperty: nameof(FeatureTogglesProvider.AvoidUseFullSyncService),
            description: "Enabled if you want to discard use the old Initial Push process and use an initial Resync instead",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website,
            "10.4.0",
            enabledByDefault: true);

        public static FeatureToggle ViewLaps => new FeatureToggle(
            key: "ViewLaps",
            internalProperty: nameof(FeatureTogglesProvider.IsViewLapsEnabled),
            description: "View LAPS credentials on an asset page if a user has the proper permission",
            FeatureToggles.Components.Website);

        public static FeatureToggle RiskInsightsDashboard => new FeatureToggle(
            key: "RiskInsightsDashboard",
            internalProperty: nameof(FeatureTogglesProvider.IsRiskInsightsDashboardEnabled),
            description: "Enabled if you want to be able to be able to see a dashboard with an overview of the risk insights for the scanned assets.",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website);

        public static FeatureToggle SyncOtDataToClassic => new FeatureToggle(
            key: "SyncOtDataToClassic",
            internalProperty: nameof(FeatureTogglesProvider.IsSyncOtDataToClassicEnabled),
            description: "Enabled to allow the syncing of OT data in Ralvorix Classic.",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website,
            enabledByDefault: true);

        public static FeatureToggle IntegrationsPage => new FeatureToggle(
            key: "IntegrationsPage",
            internalProperty: nameof(FeatureTogglesProvider.IsIntegrationsPageEnabled),
            description: "Show a page with all integrations.",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website,
            enabledByDefault: true);

        public static FeatureToggle NewNonWindowsMergingLogic => new FeatureToggle(
            key: "NewNonWindowsMergingLogic",
            internalProperty: nameof(FeatureTogglesProvider.IsNewNonWindowsMergingLogicEnabled),
            description: "Updates the AssetUnique generation and compare for non windows logic to a combination of 'mac__serial' if both are available",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website);

        public static FeatureToggle AutoUpdate => new FeatureToggle(
            key: "AutoUpdate",
            internalProperty: nameof(FeatureTogglesProvider.IsAutoUpdateEnabled),
            description: "Allows users to have Ralvorix update itself.",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website,
            enabledByDefault: true);

        public static FeatureToggle MultiSelectCustomField => new FeatureToggle(
            key: "MultiSelectCustomField",
            internalProperty: nameof(FeatureTogglesProvider.IsMultiSelectCustomFieldEnabled),
            description: "Enables the use of the multi-select option for custom fields.",
            FeatureToggles.Components.Website);

        public static FeatureToggle SyncNetworkDiscoveryDataToClassic => new FeatureToggle(
            key: "SyncNetworkDiscoveryDataToClassic",
            internalProperty: nameof(FeatureTogglesProvider.IsSyncNetworkDiscoveryDataToClassicEnabled),
            description: "Enabled to allow the syncing of network discovery IT data in Ralvorix Classic.",
            FeatureToggles.Components.Service);

        public static FeatureToggle NetworkDiscoveryConfiguration => new FeatureToggle(
            key: "NetworkDiscoveryConfiguration",
            internalProperty: nameof(FeatureTogglesProvider.IsNetworkDiscoveryConfigurationEnabled),
            description: "Enabled to allow configuration of network discovery.",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website);

        public static FeatureToggle CdpScanning => new FeatureToggle(
            key: "CdpScanning",
            internalProperty: nameof(FeatureTogglesProvider.IsCdpScanningEnabled),
            description: "Enables CDP scanning in asset radar.",
            FeatureToggles.Components.Service,
            enabledByDefault: true);

        public static FeatureToggle LldpScanning => new FeatureToggle(
            key: "LldpScanning",
            internalProperty: nameof(FeatureTogglesProvider.IsLldpScanningEnabled),
            description: "Enables Lldp scanning in asset radar.",
            FeatureToggles.Components.Service,
            enabledByDefault: true);

        public static FeatureToggle CheckAssetLimit => new FeatureToggle(
            key: "CheckAssetLimit",
            internalProperty: nameof(FeatureTogglesProvider.CheckAssetLimit),
            description: "If disabled, the service will never stop scanning and keep adding assets beyond the asset limit.",
            FeatureToggles.Components.Service,
            enabledByDefault: true);

        public static FeatureToggle LinkToCloudNoKey => new FeatureToggle(
            key: "LinkToCloudNoKey",
            internalProperty: nameof(FeatureTogglesProvider.IsLinkToCloudNoKeyEnabled),
            description: "Allows users to link to Cloud without the need for a license key.",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website,
            enabledByDefault: true);

        public static FeatureToggle FirewallRulesMacScanning => new FeatureToggle(
            key: "FirewallRulesMacScanning",
            internalProperty: nameof(FeatureTogglesProvider.IsFirewallRulesMacScanningEnabled),
            description: "Enables the scanning of firewall rules for MacOS.",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website,
            enabledByDefault: true);

        public static FeatureToggle DarkMode => new FeatureToggle(
            key: "DarkMode",
            internalProperty: nameof(FeatureTogglesProvider.IsDarkModeEnabled),
            description: "Allows the user to toggle dark mode on/off.",
            FeatureToggles.Components.Website,
            enabledByDefault: true);

        public static FeatureToggle MigrateToCloud => new FeatureToggle(
            key: "MigrateToCloud",
            internalProperty: nameof(FeatureTogglesProvider.IsMigrateToCloudEnabled),
            description: "Allows the migration process to be started.",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website);

        public static FeatureToggle BlockInOnPrem => new FeatureToggle(
            key: "BlockInOnPrem",
            internalProperty: nameof(FeatureTogglesProvider.IsBlockInOnPremEnabled),
            description: "Blocks certain settings and actions in Classic when Cloud takes them over.",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website,
            "12.5.1.0",
            enabledByDefault: true);

        public static FeatureToggle IncludeAllIntuneData => new FeatureToggle(
            key: "IncludeAllIntuneData",
            internalProperty: nameof(FeatureTogglesProvider.IsIncludeAllIntuneDataEnabled),
            description: "If enabled, the scanner will no longer exlucde data types like Windows, MacOs and Linux.",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website);

        public static FeatureToggle ConnectedDeviceDiscovery => new FeatureToggle(
            key: "ConnectedDeviceDiscovery",
            internalProperty: nameof(FeatureTogglesProvider.IsConnectedDeviceDiscoveryEnabled),
            description: "Enables execution of full connected device discovery and interface discovery on supported devices. When disabled, device scans fall back to standard SNMP scanning.",
            FeatureToggles.Components.Service);

        public static FeatureToggle PacketForwarding => new FeatureToggle(
            key: "PacketForwarding",
            internalProperty: nameof(FeatureTogglesProvider.IsPacketForwardingEnabled),
            description: "Gates the Packet Forwarding feature to allow controlled rollout.",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website);

        public static FeatureToggle MedicalProtocols => new FeatureToggle(
            key: "MedicalProtocols",
            internalProperty: nameof(FeatureTogglesProvider.IsMedicalProtocolsEnabled),
            description: "Gates the Medical Protocols feature (IoMT) to allow controlled rollout.",
            FeatureToggles.Components.Service | FeatureToggles.Components.Website,
            enabledByDefault: true);

        public static FeatureToggle PrivacyMacTracking => new FeatureToggle(
            key: "PrivacyMacTracking",
            internalProperty: nameof(FeatureTogglesProvider.IsPrivacyMacTrackingEnabled),
            description: "Gates the Privacy-MAC asset tracking feature — when enabled, mobile devices with locally-administered MACs (Android, iOS) are tracked under hostname-based identity instead of being filtered out by the LAA wildcard blacklist.",
            FeatureToggles.Components.Service);

        /// <summary>
        /// Starts empty and only grows. It is filled by the constructor, not by this initializer.
        /// </summary>
        public static List<FeatureToggle> AllFeatureToggles { get; } = new List<FeatureToggle>();

        /// <summary>
        /// internalProperty is expected to be the nameof a FeatureTogglesProvider member, so
        /// renaming that member keeps this link in step. fixVersion defaults to an empty string
        /// when no version is given.
        /// </summary>
        internal FeatureToggle(
            string key,
            string internalProperty,
            string description,
            Components components,
            string fixVersion = "",
            bool enabledByDefault = false)
        {
            Key = key;
            InternalProperty = internalProperty;
            Description = description;
            // Stores the components as text rather than as flags, so serialized output and
            // consumers see "Service", "Website" or "Service,Website".
            Components = GetStringComponents(components);
            EnabledByDefault = enabledByDefault;
            FixVersion = fixVersion;
            // A configured value always wins over enabledByDefault. The default applies only when
            // IsFeatureEnabled returns null, meaning no section, or no non-empty value for this
            // key or for the enable-all key.
            IsEnabled = IsFeatureEnabled(key) ?? enabledByDefault;

            // The first constructed instance for each key is appended here, in construction order. The list is what
            // GetAsJson, GetAllEnabledFeatureToggles and the override report see, so a toggle
            // appears there only once its static property has been read.
            lock (AllFeatureToggles)
            {
                if (!AllFeatureToggles.Exists(toggle => toggle.Key == key))
                {
                    AllFeatureToggles.Add(this);
                }
            }
        }

        /// <summary>
        /// Maps the flags to text. Service|Website → "Service,Website", Service → "Service",
        /// Website → "Website". A value with neither bit set, such as 0, gives an empty string.
        /// </summary>
        private static string GetStringComponents(Components components)
        {
            var hasServiceComponent = components.HasFlag(FeatureToggles.Components.Service);
            var hasWebsiteComponent = components.HasFlag(FeatureToggles.Components.Website);

            // The combined case must be tested first, because each single-flag branch returns
            // early and would otherwise drop the other name.
            if (hasServiceComponent && hasWebsiteComponent)
            {
                return $"{ServiceName},{WebsiteName}";
            }

            if (hasServiceComponent)
            {
                return ServiceName;
            }

            if (hasWebsiteComponent)
            {
                return WebsiteName;
            }

            return string.Empty;
        }

        public string Key { get; }

        public string InternalProperty { get; }

        public string Description { get; }

        public string Components { get; }

        public string FixVersion { get; }

        public bool EnabledByDefault { get; }

        /// <summary>
        /// Fixed at construction from configuration or the default. It does not change if
        /// configuration changes later.
        /// </summary>
        public bool IsEnabled { get; }

        private static bool? IsFeatureEnabled(string key)
        {
            // Reads the "featureToggles" section anew on every call. Returns null when the section
            // is absent, is not a NameValueCollection, or holds no non-empty value, so the caller
            // falls back to the toggle's default.
            if (ConfigurationManager.GetSection("featureToggles") is System.Collections.Specialized.NameValueCollection section)
            {
                // "enableAllFeatureToggles" set to 1 switches every toggle on; any other value
                // leaves each toggle to its own key.
                string enableAll = section["enableAllFeatureToggles"];
                string value = int.TryParse(enableAll, out int all) && all == 1 ? enableAll : section[key];

                if (!string.IsNullOrEmpty(value))
                {
                    // Only a value that parses to the integer 1 means on. Any other non-empty text
                    // means off: "true" → false, "0" → false, "yes" → false, " 1" → true because
                    // int.TryParse allows surrounding whitespace.
                    return int.TryParse(value, out int intValue) && intValue == 1;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// The values are distinct bits so they can be OR-ed. There is no named zero member, so
    /// (Components)0 stands for no component.
    /// </summary>
    [Flags]
    public enum Components
    {
        Service = 1,
        Website = 2
    }
}
