/*
 * Error categories numbered 1 to 11, then jumping to Er0365Scanning at 22, so ErAzureAdScanning is
 * 27 and 12 to 21 are unused.
 */
namespace Ralvorix.Service.Domain
{
    public enum ScanningErrorType
    {
        ErActivescanning = 1,
        ErIPscanning,
        ErWorkgroupscanning,
        ErMailing,
        ErInfo,
        ErAborted,
        ErCredentials,
        ErLinuxScanning,
        ErAdsiScheduledScanning,
        ErUserScanning,
        ErGeneralError,
        Er0365Scanning = 22,
        ErExchangeScanning,
        ErAutoUpdate,
        ErO365V2Scanning,
        ErIntuneV2Scanning,
        ErAzureAdScanning
    }
}
