/*
 * Names of configuration keys, kept as constants so every lookup spells a key the same way. Each
 * value equals its member name, except DbRetryPolicyEnabled, whose key begins with a lowercase d.
 */
namespace Ralvorix.Service.Utilities.Constants
{
    public static class AppSettings
    {
        public const string Environment = "Environment";
        public const string RestartSoftwareScanThreshold = "RestartSoftwareScanThreshold";
        public const string RiskInsightsSyncDelay = "RiskInsightsSyncDelay";
        public const string FetchAdditionalRiskInsightInformation = "FetchAdditionalRiskInsightInformation";
        public const string DisableAzureAdGroupMembership = "DisableAzureAdGroupMembership";
        public const string CertificatePowerShellRetries = "CertificatePowerShellRetries";
        public const string PowerShellConnectionTimeout = "PowerShellConnectionTimeout";
        public const string DoNotAddSwitchRanges = "DoNotAddSwitchRanges";
        public const string DoNotAddSwitchInterfaceIps = "DoNotAddSwitchInterfaceIps";
        public const string UniRecordsDeletionAmount = "UniRecordsDeletionAmount";
        public const string SoftwareAndSoftwareHistoryCleanUpDisabled = "SoftwareAndSoftwareHistoryCleanUpDisabled";
        public const string AmountOfAssetIdsToTakeForDuplicateCleanup = "AmountOfAssetIdsToTakeForDuplicateCleanup";
        /// <summary>
        /// The concurrency cap and the queue limit are separate keys that are set independently.
        /// </summary>
        public const string ApiMaxConcurrentRequests = "ApiMaxConcurrentRequests";
        public const string ApiRequestQueueLimit = "ApiRequestQueueLimit";
        public const string LsRelaySvcConfigEndpoint = "LsRelaySvcConfigEndpoint";
        public const string AgentQueueMaxSize = "AgentQueueMaxSize";
        public const string AgentQueueMaxConcurrency = "AgentQueueMaxConcurrency";
        public const string LecSkipCertificates = "LecSkipCertificates";
        /// <summary>
        /// DisableAutoUpdate and EnableAutoUpdate are two independent keys rather than one boolean,
        /// so a configuration can hold either, both or neither.
        /// </summary>
        public const string DisableAutoUpdate = "DisableAutoUpdate";
        public const string EnableAutoUpdate = "EnableAutoUpdate";
        /// <summary>
        /// The key text differs in case from the member name; a store that compares keys
        /// case-sensitively finds only the lowercase-d spelling.
        /// </summary>
        public const string DbRetryPolicyEnabled = "dbRetryPolicyEnabled";
        public const string ResetCloudDatabaseTriggers = "ResetCloudDatabaseTriggers";
        public const string UseCustomSSLCertificate = "UseCustomSSLCertificate";
        public const string CertificateThumbPrint = "CertificateThumbPrint";
        public const string CloudConnectionCheckIntervalMinutes = "CloudConnectionCheckIntervalMinutes";
        public const string DeploymentSystemFallback = "DeploymentSystemFallback";
        public const string ClearSkuIfNotFound = "ClearSkuIfNotFound";
        public const string RerunLatestUpgradeScript = "RerunLatestUpgradeScript";
        public const string EventLogLogLevel = "EventLogLogLevel";
        public const string IgnoreWarranties = "IgnoreWarranties";
        public const string EnableVerboseRecognitionLogs = "EnableVerboseRecognitionLogs";
        public const string DisableMuiCache = "DisableMuiCache";
        public const string VmWareCertificateIdentifiers = "VmWareCertificateIdentifiers";
        /// <summary>
        /// These constants hold the names under which the HP key and secret are configured, not the
        /// values themselves.
        /// </summary>
        public const string HpApiKey = "HpApiKey";
        public const string HpApiSecret = "HpApiSecret";
        /// <summary>
        /// The WMI and PowerShell switches are separate keys, so the timeouts for each protocol can
        /// be turned off independently.
        /// </summary>
        public const string DisableWmiConnectionFailureTimeouts = "DisableWmiConnectionFailureTimeouts";
        public const string DisablePsConnectionFailureTimeouts = "DisablePsConnectionFailureTimeouts";
    }
}
