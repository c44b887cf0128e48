/*
 * Common shape of scan results; ScanResultType tells which kind an instance holds, and AssetErrors
 * collects the errors met during the scan.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Utilities.BaseClasses
{
    public interface IComputerScanResult
    {
        ScanResultType ScanResultType { get; set; }
        string LsAgentVersion { get; set; }
        LinkedList<string> MacAddresses { get; set; }
        List<AssetError> AssetErrors { get; set; }
        long Uptime { get; set; }
        string IpAddress { get; set; }
        string AssetName { get; set; }
    }
}
