/*
 * Defines the kinds of system update as one enum, with each member set to an explicit integer from
 * 1 to 69, with no gaps or repeats.
 */
namespace Ralvorix.Service.Domain.Enums
{
  /// <summary>
  /// No member has the value 0, so default(SystemUpdate) or an unassigned field holds a value that
  /// matches no name, and Enum.IsDefined returns false for it.
  /// </summary>
  public enum SystemUpdate
  {
    /// <summary>
    /// Because every number is written out, reordering members keeps their values, but renumbering
    /// one changes what any stored or compared integer maps to.
    /// </summary>
    Credentials = 1,
    License = 2,
    WaitTime = 3,
    Files = 4,
    Registry = 5,
    ProductKeys = 6,
    EventsIgnore = 7,
    EventAlert = 8,
    Mail = 9,
    EventScan = 10,
    Proxy = 11,
    MacBlacklist = 12,
    ManufacturerTranslation = 13,
    IpExclusions = 14,
    RenamedComputerDetection = 15,
    Deployment = 16,
    AssetTypeExclusions = 17,
    DomainExclusions = 18,
    ScanHistory = 19,
    DomainUserScanning = 20,
    ScheduledComputerScanning = 21,
    AssetGroups = 22,
    AsDomains = 23,
    AsOu = 24,
    AssetGroupScan = 25,
    AsWorkgroups = 26,
    DoNotScan = 27,
    IpScanRanges = 28,
    LogSchedule = 29,
    MacVendor = 30,
    OidLookup = 31,
    VendorOid = 32,
    AsServers = 33,
    TsysConfig = 34,
    DomainControllers = 35,
    AsSites = 36,
    ModelTranslation = 37,
    SerialTranslation = 38,
    SystemSkuTranslation = 39,
    HelpDeskMailConfig = 40,
    IpLocations = 41,
    OutgoingEmailTemplates = 42,
    AgentOptions = 43,
    HelpdeskConfig = 44,
    HelpDeskMailFilterConfig = 45,
    HelpDeskFooterAttachmentsConfig = 46,
    LsAgentAsset = 47,
    LsAgentGroup = 48,
    LsAgentUrl = 49,
    LsAgentScanOption = 50,
    LsAgentServerConfig = 51,
    LsAgentConfiguration = 52,
    OidTargets = 53,
    PowerShellDefinition = 54,
    AwsScanningRegions = 55,
    Office365ScanningTargets = 56,
    AzureScanningTargets = 57,
    IntuneScanningTargets = 58,
    PerformanceCounterScanningTargets = 59,
    CloudConfig = 60,
    ChromeOsScanningTargets = 61,
    VMwareWorkspaceOneUemScanningTargets = 62,
    SccmScanningTargets = 63,
    AssetRadarInterfaces = 64,
    RemoteConfiguration = 65,
    Office365V2ScanningTargets = 66,
    IntuneV2ScanningTargets = 67,
    CloudEncryption = 68,
    /// <summary>
    /// A member added after this one without a number would implicitly take 70, one more than its
    /// predecessor.
    /// </summary>
    WarrantyApiKeys = 69,
  }
}
