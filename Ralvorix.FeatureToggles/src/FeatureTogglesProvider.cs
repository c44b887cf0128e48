/*
 * Exposes feature-flag state through a static facade that hands every property and method to a
 * replaceable proxy object. The default proxy reads each flag's IsEnabled value from FeatureToggle
 * once, when the proxy is constructed, and keeps that value. Its list, JSON and logging methods
 * query FeatureToggle.AllFeatureToggles afresh on every call. Assigning a different proxy changes
 * what every caller of the facade sees from then on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Ralvorix.FeatureToggles
{
    /// <summary>
    /// Holds no flag state of its own: each member reads from whatever object Proxy points to at
    /// the moment of the call.
    /// </summary>
    public static class FeatureTogglesProvider
    {
        /// <summary>
        /// The default proxy is built during the static class's initialization, so its flag values
        /// are read before the first facade member returns. Assigning another implementation swaps
        /// every answer below at once; assigning null makes every later facade call throw a
        /// NullReferenceException.
        /// </summary>
        public static IFeatureTogglesProviderProxy Proxy { get; set; } = new FeatureTogglesProviderProxy();

        /// <summary>
        /// Each flag property forwards to the proxy property of the same name, so it reports the
        /// proxy's stored value, not a fresh read of FeatureToggle.
        /// </summary>
        public static bool IsMsGraphAzureAdScanningEnabled => Proxy.IsMsGraphAzureAdScanningEnabled;
        public static bool UseCompareDatasetsV2 => Proxy.UseCompareDatasetsV2;

        public static bool IsScanQueueStuckLogThreadsEnabled => Proxy.IsScanQueueStuckLogThreadsEnabled;
        public static bool IsScanQueueStuckRestartEnabled => Proxy.IsScanQueueStuckRestartEnabled;
        public static bool IsScanQueueStuckAbortThreadsEnabled => Proxy.IsScanQueueStuckAbortThreadsEnabled;
        public static bool IsCloudScanningCredentialEncryptionEnabled => Proxy.IsCloudScanningCredentialEncryptionEnabled;
        public static bool IsCredentialfullFingerprintingEnabled => Proxy.IsCredentialfullFingerprintingEnabled;
        public static bool IsOtScanningEnabled => Proxy.IsOtScanningEnabled;
        public static bool IsMonitoringEnabled => Proxy.IsMonitoringEnabled;
        public static bool IsProductivityDisplaysEnabled => Proxy.IsProductivityDisplaysEnabled;
        public static bool IsImproveLinkToCloudEnabled => Proxy.IsImproveLinkToCloudEnabled;
        public static bool IsFingV3Enabled => Proxy.IsFingV3Enabled;
        public static bool IsCatalogSoftwareEnabled => Proxy.IsCatalogSoftwareEnabled;
        public static bool IsLsAgentGroupUpdateEnabled => Proxy.IsLsAgentGroupUpdateEnabled;
        public static bool IsAdGroupsCleanupEnabled => Proxy.IsAdGroupsCleanupEnabled;
        public static bool IsCloudAwarenessEnabled => Proxy.IsCloudAwarenessEnabled;
        public static bool IsLapsEnabled => Proxy.IsLapsEnabled;
        public static bool AvoidUseFullSyncService => Proxy.AvoidUseFullSyncService;
        public static bool IsViewLapsEnabled => Proxy.IsViewLapsEnabled;
        public static bool IsRiskInsightsDashboardEnabled => Proxy.IsRiskInsightsDashboardEnabled;
        public static bool IsSyncOtDataToClassicEnabled => Proxy.IsSyncOtDataToClassicEnabled;
        public static bool IsIntegrationsPageEnabled => Proxy.IsIntegrationsPageEnabled;
        public static bool IsNewNonWindowsMergingLogicEnabled => Proxy.IsNewNonWindowsMergingLogicEnabled;
        public static bool IsAutoUpdateEnabled => Proxy.IsAutoUpdateEnabled;
        public static bool IsMultiSelectCustomFieldEnabled => Proxy.IsMultiSelectCustomFieldEnabled;
        public static bool IsSyncNetworkDiscoveryDataToClassicEnabled => Proxy.IsSyncNetworkDiscoveryDataToClassicEnabled;
        public static bool IsNetworkDiscoveryConfigurationEnabled => Proxy.IsNetworkDiscoveryConfigurationEnabled;
        public static bool IsCdpScanningEnabled => Proxy.IsCdpScanningEnabled;
        public static bool IsLldpScanningEnabled => Proxy.IsLldpScanningEnabled;
        public static bool CheckAssetLimit => Proxy.CheckAssetLimit;
        public static bool IsLinkToCloudNoKeyEnabled => Proxy.IsLinkToCloudNoKeyEnabled;
        public static bool IsFirewallRulesMacScanningEnabled => Proxy.IsFirewallRulesMacScanningEnabled;
        public static bool IsDarkModeEnabled => Proxy.IsDarkModeEnabled;
        public static bool IsMigrateToCloudEnabled => Proxy.IsMigrateToCloudEnabled;
        public static bool IsBlockInOnPremEnabled => Proxy.IsBlockInOnPremEnabled;
        public static bool IsIncludeAllIntuneDataEnabled => Proxy.IsIncludeAllIntuneDataEnabled;
        public static bool IsConnectedDeviceDiscoveryEnabled => Proxy.IsConnectedDeviceDiscoveryEnabled;
        public static bool IsPacketForwardingEnabled => Proxy.IsPacketForwardingEnabled;
        public static bool IsMedicalProtocolsEnabled => Proxy.IsMedicalProtocolsEnabled;
        public static bool IsPrivacyMacTrackingEnabled => Proxy.IsPrivacyMacTrackingEnabled;

        /// <summary>
        /// Serializes the live toggle collection rather than the proxy's stored flags, so the JSON
        /// can differ from the boolean properties if a toggle's state changes after the proxy was
        /// built.
        /// </summary>
        public static string GetAsJson()
            => Proxy.GetAsJson();

        public static List<FeatureToggle> GetAllEnabledFeatureToggles()
            => Proxy.GetAllEnabledFeatureToggles();

        /// <summary>
        /// Returns the toggles whose current state differs from their default, whichever way it was
        /// switched.
        /// </summary>
        public static List<FeatureToggle> GetAllFeatureTogglesEnabledOrDisabledByUser()
            => Proxy.GetAllFeatureTogglesEnabledOrDisabledByUser();

        /// <summary>
        /// The callback receives zero, one or two messages, depending on which kinds of override
        /// exist.
        /// </summary>
        public static void LogFeatureTogglesEnabledOrDisabledByUser(Action<string> callback)
            => Proxy.LogFeatureTogglesEnabledOrDisabledByUser(callback);
    }

    /// <summary>
    /// Every flag property below is an auto-property initializer, so it is evaluated once per
    /// instance. A new instance must be created and assigned to the facade's Proxy to pick up later
    /// changes.
    /// </summary>
    public class FeatureTogglesProviderProxy : IFeatureTogglesProviderProxy
    {
        /// <summary>
        /// Formatting.None produces a single-line string with no indentation.
        /// </summary>
        public string GetAsJson()
            => JsonConvert.SerializeObject(value: FeatureToggle.AllFeatureToggles, formatting: Formatting.None);

        /// <summary>
        /// Builds a new list on each call, keeping the order of AllFeatureToggles, so callers may
        /// modify the result without affecting the source.
        /// </summary>
        public List<FeatureToggle> GetAllEnabledFeatureToggles()
            => FeatureToggle.AllFeatureToggles.Where(x => x.IsEnabled).ToList();

        /// <summary>
        /// A toggle counts as user-set when its current state differs from its default. For
        /// example, EnabledByDefault false with IsEnabled true is included, while true and true is
        /// excluded.
        /// </summary>
        public List<FeatureToggle> GetAllFeatureTogglesEnabledOrDisabledByUser()
            => FeatureToggle.AllFeatureToggles.Where(x => x.IsEnabled != x.EnabledByDefault).ToList();

        /// <summary>
        /// Sends at most one message for enabled overrides and one for disabled overrides, enabled
        /// first. If there are no overrides, the callback is never invoked, so a null callback only
        /// throws when there is something to report.
        /// </summary>
        public void LogFeatureTogglesEnabledOrDisabledByUser(Action<string> callback)
        {
            // The overrides are fetched once and split locally, so both messages come from the
            // same snapshot of toggle states.
            var togglesEnabledOrDisabledByUser = GetAllFeatureTogglesEnabledOrDisabledByUser();
            // Within the overrides, IsEnabled true means the default was false and the toggle was
            // switched on.
            var enabledByUserFeatures = togglesEnabledOrDisabledByUser.Where(t => t.IsEnabled).ToList();
            // IsEnabled false here means the default was true and the toggle was switched off.
            var disabledByUserFeatures = togglesEnabledOrDisabledByUser.Where(t => !t.IsEnabled).ToList();

            // The message lists keys joined by a comma and space. For example, toggles with keys A
            // and B give "Feature toggles enabled (by user, not by default): A, B".
            if (enabledByUserFeatures.Any())
            {
                callback.Invoke($"Feature toggles enabled (by user, not by default): {string.Join(", ", enabledByUserFeatures.Select(t => t.Key))}");
            }

            // Checked separately from the enabled branch, so a run with only disabled overrides
            // still produces exactly one message.
            if (disabledByUserFeatures.Any())
            {
                callback.Invoke($"Feature toggles disabled (by user, not by default): {string.Join(", ", disabledByUserFeatures.Select(t => t.Key))}");
            }
        }

        /// <summary>
        /// The flags from here through the monitoring flag are get-only, so their values are fixed
        /// when the instance is constructed.
        /// </summary>
        public bool IsMsGraphAzureAdScanningEnabled { get; } = FeatureToggle.MsGraphAzureAd.IsEnabled;
        public bool UseCompareDatasetsV2 { get; } = FeatureToggle.UseCompareDatasetsV2.IsEnabled;

        public bool IsScanQueueStuckLogThreadsEnabled { get; } = FeatureToggle.ScanQueueStuck_LogThreads.IsEnabled;
        public bool IsScanQueueStuckRestartEnabled { get; } = FeatureToggle.ScanQueueStuck_Restart.IsEnabled;
        public bool IsScanQueueStuckAbortThreadsEnabled { get; } = FeatureToggle.ScanQueueStuck_AbortThreads.IsEnabled;
        public bool IsCloudScanningCredentialEncryptionEnabled { get; } = FeatureToggle.CloudScanningCredentialEncryption.IsEnabled;
        public bool IsCredentialfullFingerprintingEnabled { get; } = FeatureToggle.CredentialfullFingerprinting.IsEnabled;
        public bool IsOtScanningEnabled { get; } = FeatureToggle.OtScanning.IsEnabled;
        public bool IsMonitoringEnabled { get; } = FeatureToggle.Monitoring.IsEnabled;
        /// <summary>
        /// From here on the flags have public setters. Setting one on the instance held by the
        /// facade's Proxy changes what the facade reports, without touching the underlying
        /// FeatureToggle or the JSON and list methods.
        /// </summary>
        public bool IsProductivityDisplaysEnabled { get; set; } = FeatureToggle.ProductivityDisplays.IsEnabled;
        public bool IsImproveLinkToCloudEnabled { get; set; } = FeatureToggle.ImproveLinkToCloud.IsEnabled;
        /// <summary>
        /// The proxy property name differs from the toggle it reads, UseFingV3, so searches by
        /// toggle name will not find this property.
        /// </summary>
        public bool IsFingV3Enabled { get; set; } = FeatureToggle.UseFingV3.IsEnabled;
        public bool IsCatalogSoftwareEnabled { get; set; } = FeatureToggle.CatalogSoftware.IsEnabled;
        public bool IsLsAgentGroupUpdateEnabled { get; set; } = FeatureToggle.LsAgentGroupUpdate.IsEnabled;
        public bool IsAdGroupsCleanupEnabled { get; set; } = FeatureToggle.AdGroupsCleanup.IsEnabled;
        public bool IsCloudAwarenessEnabled { get; set; } = FeatureToggle.CloudAwareness.IsEnabled;
        public bool IsLapsEnabled { get; set; } = FeatureToggle.Laps.IsEnabled;
        public bool AvoidUseFullSyncService { get; set; } = FeatureToggle.AvoidUseFullSyncService.IsEnabled;
        public bool IsViewLapsEnabled { get; set; } = FeatureToggle.ViewLaps.IsEnabled;
        public bool IsRiskInsightsDashboardEnabled { get; set; } = FeatureToggle.RiskInsightsDashboard.IsEnabled;
        public bool IsSyncOtDataToClassicEnabled { get; set; } = FeatureToggle.SyncOtDataToClassic.IsEnabled;
        public bool IsIntegrationsPageEnabled { get; set; } = FeatureToggle.IntegrationsPage.IsEnabled;
        public bool IsNewNonWindowsMergingLogicEnabled { get; set; } = FeatureToggle.NewNonWindowsMergingLogic.IsEnabled;
        public bool IsAutoUpdateEnabled { get; set; } = FeatureToggle.AutoUpdate.IsEnabled;
        public bool IsMultiSelectCustomFieldEnabled { get; set; } = FeatureToggle.MultiSelectCustomField.IsEnabled;

        /// <summary>
        /// These network-discovery and scanning flags follow the same rule: each is read once at
        /// construction and can be overwritten on the instance afterwards.
        /// </summary>
        public bool IsSyncNetworkDiscoveryDataToClassicEnabled { get; set; } = FeatureToggle.SyncNetworkDiscoveryDataToClassic.IsEnabled;
        public bool IsNetworkDiscoveryConfigurationEnabled { get; set; } = FeatureToggle.NetworkDiscoveryConfiguration.IsEnabled;
        public bool IsCdpScanningEnabled { get; set; } = FeatureToggle.CdpScanning.IsEnabled;
        public bool IsLldpScanningEnabled { get; set; } = FeatureToggle.LldpScanning.IsEnabled;
        public bool CheckAssetLimit { get; set; } = FeatureToggle.CheckAssetLimit.IsEnabled;
        public bool IsLinkToCloudNoKeyEnabled { get; set; } = FeatureToggle.LinkToCloudNoKey.IsEnabled;
        public bool IsFirewallRulesMacScanningEnabled { get; set; } = FeatureToggle.FirewallRulesMacScanning.IsEnabled;
        public bool IsDarkModeEnabled { get; set; } = FeatureToggle.DarkMode.IsEnabled;
        public bool IsMigrateToCloudEnabled { get; set; } = FeatureToggle.MigrateToCloud.IsEnabled;
        public bool IsBlockInOnPremEnabled { get; set; } = FeatureToggle.BlockInOnPrem.IsEnabled;
        public bool IsIncludeAllIntuneDataEnabled { get; set; } = FeatureToggle.IncludeAllIntuneData.IsEnabled;
        public bool IsConnectedDeviceDiscoveryEnabled { get; set; } = FeatureToggle.ConnectedDeviceDiscovery.IsEnabled;
        public bool IsPacketForwardingEnabled { get; set; } = FeatureToggle.PacketForwarding.IsEnabled;
        public bool IsMedicalProtocolsEnabled { get; set; } = FeatureToggle.MedicalProtocols.IsEnabled;
        /// <summary>
        /// This is the last flag read during construction.
        /// </summary>
        public bool IsPrivacyMacTrackingEnabled { get; set; } = FeatureToggle.PrivacyMacTracking.IsEnabled;
    }
}
