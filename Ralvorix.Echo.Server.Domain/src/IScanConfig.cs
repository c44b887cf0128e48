/*
 * Scan settings contract: an interval limit and two cache expiries in hours, three relay URLs, a
 * relay-only flag, the scan output file name and a minimum .NET version.
 */
namespace Ralvorix.Echo.Server.Domain
{
    public interface IScanConfig
    {
        long IntervalLimitInHours { get; }

        long AssetStatusCacheExpiryInHours { get; }

        long ConfigurationCacheExpiryInHours { get; }

        string RelayUrl { get; }

        string RelayAccUrl { get; }

        string RelayPrd2Url { get; }

        bool RelayOnly { get; }

        string ScanOutputFileName { get; }

        int MinimumDotNetVersion { get; }
    }
}
