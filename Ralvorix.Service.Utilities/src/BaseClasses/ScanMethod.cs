/*
 * Records how a scan was started. Values run without gaps from 0 to 21, and Undefined is an alias
 * of Unknown, so both names share 0, the default of an unset field.
 */
namespace Ralvorix.Service.Utilities.BaseClasses
{
    public enum ScanMethod
    {
        Unknown = 0,
        Undefined = Unknown,
        NotAScan = 1,
        Rescan = 2,
        ActiveScanning = 3,
        Workgroup = 4,
        Scheduled = 5,
        EventLog = 6,
        IpRange = 7,
        BatchScanning = 8,
        Group = 9,
        LsClient = 10,
        LsPush = 11,
        LsTrigger = 12,
        RescanAfterDeployment = 13,
        LsFallBack = 14,
        LsAgent = 15,
        PerformanceCounters = 16,
        ChromeOs = 17,
        VMwareWorkspaceOneUem = 18,
        AssetRadar = 19,
        Sccm = 20,
        Exchange = 21
    }
}
