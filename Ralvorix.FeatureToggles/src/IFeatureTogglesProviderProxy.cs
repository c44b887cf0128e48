using System;
using System.Collections.Generic;

namespace Ralvorix.FeatureToggles
{
    /// <summary>
    ///     Provides access to feature toggles configured in <see cref="Constants.FeatureFlags" />.
    /// </summary>
    public interface IFeatureTogglesProviderProxy
    {
        /// <summary>
        ///     Gets a value indicating whether microsoft graph azure ad scanning is enabled.
        /// </summary>
        bool IsMsGraphAzureAdScanningEnabled { get; }

        /// <summary>
        ///     Gets a value indicating whether compare datasets v2 is enabled.
        /// </summary>
        bool UseCompareDatasetsV2 { get; }

        /// <summary>
        ///     Gets a value indicating whether scan queue stuck log threads is enabled.
        /// </summary>
        bool IsScanQueueStuckLogThreadsEnabled { get; }

        /// <summary>
        ///     Gets a value indicating whether scan queue stuck restart is enabled.
        /// </summary>
        bool IsScanQueueStuckRestartEnabled { get; }

        /// <summary>
        ///     Gets a value indicating whether scan queue stuck abort threads is enabled.
        /// </summary>
        bool IsScanQueueStuckAbortThreadsEnabled { get; }

        /// <summary>
        ///     Gets a value indicating whether cloud scanning credential encryption is enabled.
        /// </summary>
        bool IsCloudScanningCredentialEncryptionEnabled { get; }

        /// <summary>
        ///     Gets a value indicating whether credential fullfingerprinting is enabled.
        /// </summary>
        bool IsCredentialfullFingerprintingEnabled { get; }

        /// <summary>
        ///     Gets a value indicating whether OT scanning is enabled.
        /// </summary>
        bool IsOtScanningEnabled { get; }

        /// <summary>
        ///     Gets a value indicating whether monitoring is enabled.
        /// </summary>
        bool IsMonitoringEnabled { get; }

        /// <summary>
        ///     Gets a value indicating whether productivity displays is enabled.
        /// </summary>
        bool IsProductivityDisplaysEnabled { get; }

        /// <summary>
        ///     Gets a value indicating whether improve link to cloud is enabled.
        /// </summary>
        bool IsImproveLinkToCloudEnabled { get; }

        /// <summary>
        ///     Gets or sets a value indicating whether fingerprint V3 is enabled.
        /// </summary>
        bool IsFingV3Enabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether catalog software is enabled.
        /// </summary>
        bool IsCatalogSoftwareEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether LS agent group update is enabled.
        /// </summary>
        bool IsLsAgentGroupUpdateEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether AD groups cleanup is enabled.
        /// </summary>
        bool IsAdGroupsCleanupEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether cloud awareness is enabled.
        /// </summary>
        bool IsCloudAwarenessEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether LAPS is enabled.
        /// </summary>
        bool IsLapsEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the agent should avoid using the full
        ///     sync classic service.
        /// </summary>
        bool AvoidUseFullSyncService { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether LAPS view is enabled.
        /// </summary>
        bool IsViewLapsEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether risk insights dashboard is enabled.
        /// </summary>
        bool IsRiskInsightsDashboardEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether to sync OT data to classic.
        /// </summary>
        bool IsSyncOtDataToClassicEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether integrations page is enabled.
        /// </summary>
        bool IsIntegrationsPageEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether new non windows merging logic is enabled.
        /// </summary>
        bool IsNewNonWindowsMergingLogicEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether auto update is enabled.
        /// </summary>
        bool IsAutoUpdateEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether multi select custom field is enabled.
        /// </summary>
        bool IsMultiSelectCustomFieldEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether it should sync network discovery data to classic "/ex-serve/Remoting/NetworkDiscovery.rem" end point.
        /// </summary>
        bool IsSyncNetworkDiscoveryDataToClassicEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the network discovery configuration is enabled.
        /// </summary>
        bool IsNetworkDiscoveryConfigurationEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether it should send CDP data.
        /// </summary>
        bool IsCdpScanningEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether it should send LLDP data.
        /// </summary>
        bool IsLldpScanningEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the agent should check all the assets limits.
        /// </summary>
        bool CheckAssetLimit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the no-key link to cloud option is enabled.
        /// </summary>
        bool IsLinkToCloudNoKeyEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether firewall rules mac scanning is enabled.
        /// </summary>
        bool IsFirewallRulesMacScanningEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether cloud info wizard will contain the option to enable dark mode.
        /// </summary>
        bool IsDarkModeEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether migrate to cloud is enabled.
        /// </summary>
        bool IsMigrateToCloudEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to report agentless devices with no known parent domain or workplace to the cloud.
        /// </summary>
        bool IsBlockInOnPremEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include all the intune data.
        /// </summary>
        bool IsIncludeAllIntuneDataEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the feature to discover devices connected via usb, wifi, etc to other devices is enabled.
        /// </summary>
        bool IsConnectedDeviceDiscoveryEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether to scan windows packet forwarding.
        /// </summary>
        bool IsPacketForwardingEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether to scan for medical protocol devices.
        /// </summary>
        bool IsMedicalProtocolsEnabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether privacy mac tracking is enabled.
        /// </summary>
        bool IsPrivacyMacTrackingEnabled { get; set; }

        /// <summary>
        ///     Gets the feature flags configured in <see cref="Constants.FeatureFlags" /> as a JSON.
        /// </summary>
        /// <returns>The feature flags configured in <see cref="Constants.FeatureFlags" /> as a JSON.</returns>
        string GetAsJson();

        /// <summary>
        ///     Gets a list of all the feature toggles that are enabled.
        /// </summary>
        /// <returns>A list of all the feature toggles that are enabled.</returns>
        List<FeatureToggle> GetAllEnabledFeatureToggles();

        /// <summary>
        ///     Gets the feature toggles changed by the user.
        /// </summary>
        List<FeatureToggle> GetAllFeatureTogglesEnabledOrDisabledByUser();

        /// <summary>
        ///     Invokes a callback method with a summary of the enabled and disabled features toggles by the user.
        /// </summary>
        void LogFeatureTogglesEnabledOrDisabledByUser(Action<string> callback);
    }
}
