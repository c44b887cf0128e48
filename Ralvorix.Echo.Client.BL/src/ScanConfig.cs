/*
 * Fixed scan settings: the scan interval, cache lifetimes, the relay endpoints and the output file
 * name, all exposed as read-only values.
 */
using Ralvorix.Echo.Server.Domain;

namespace Ralvorix.Echo.Client.BL
{
    public class ScanConfig : IScanConfig
    {
        /// <summary>
        /// Values are in hours; the interval here is 4 and both caches last 24.
        /// </summary>
        public long IntervalLimitInHours => 4;

        public long AssetStatusCacheExpiryInHours => 24;

        public long ConfigurationCacheExpiryInHours => 24;

        public string RelayUrl => "https://agentrelay.example/EchoService.svc";
        public string RelayAccUrl => "https://agentrelay-acc.example/EchoService.svc";
        public string RelayPrd2Url => "https://agentrelay-prd2.example/EchoService.svc";

        public bool RelayOnly => false;

        public string ScanOutputFileName => "./lsAgentScanResult.txt";

        public int MinimumDotNetVersion => 528040; // .NET Framework 4.8
    }
}
