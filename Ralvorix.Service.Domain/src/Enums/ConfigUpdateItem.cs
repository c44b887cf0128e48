/*
 * Enumerates configuration areas, from credentials, scan ranges and exclusions to mail, help desk,
 * cloud scanning targets, cleanup and warranty settings.
 */
using System.ComponentModel;

namespace Ralvorix.Service.Domain.Enums
{
    public enum ConfigUpdateItem
    {
        /// <summary>
        /// No values are assigned, so members number from 0 in declaration order: Credentials is 0,
        /// IntuneV2ScanningTargets 43 and IomtDeduplication 59. Inserting or reordering a member
        /// shifts every later value wherever it is stored as a number.
        /// </summary>
        Credentials,
        EventAlert,
        TsysConfig,
        IpScanRanges,
        Waittime,
        Files,
        Registry,
        ProductKeys,
        EventsIgnore,
        MacBlacklist,
        ManufacturerTranslation,
        ModelTranslation,
        SerialTranslation,
        SystemSkuTranslation,
        AsServers,
        AssetGroups,
        AssetGroupScan,
        AsOU,
        ScheduledComputerScanning,
        DomainUserScanning,
        DomainExclusions,
        IpExcluxions,
        AssetTypeExclusions,
        AsWorkgroups,
        LogSchedule,
        OidLookup,
        DoNotScan,
        DomainControllers,
        AsDomains,
        ASSites,
        mail,
        HelpDeskMailConfig,
        HelpDeskMailFilterConfig,
        OutgoingEmailTemplates,
        AgentOptions,
        license,
        IPLocations,
        HelpDeskFooterAttachementsConfig,
        Office365ScanningTargets,
        Office365V2ScanningTargets,
        AwsScanningRegions,
        AzureScanningTargets,
        IntuneScanningTargets,
        IntuneV2ScanningTargets,
        /// <summary>
        /// This Description text equals the member name, so a DescriptionAttribute lookup returns
        /// the same string as ToString().
        /// </summary>
        [Description("AzureAdScanningTargets")]
        AzureAdScanningTargets,
        [Description("ChromeOsScanningTargets")]
        ChromeOsScanningTargets,
        PerformanceCounterScanningTargets,
        SccmScanningTargets,
        VMwareWorkspaceOneUemScanningTargets,
        Deployment,
        AssetRadarInterfaces,
        RecognitionQueue,
        RemoteConfiguration,
        CloudConfig,
        LdapConfiguration,
        CloudEncryption,
        CleanupConfiguration,
        WarrantyApiKeys,
        AssetStates,
        IomtDeduplication
    }
}
