using System.Collections.Generic;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Service.Domain
{
    /// <summary>
    /// Fields shared by the Linux and Mac scan results. The lists start empty, so a result read
    /// without them can still be walked.
    /// </summary>
    public class ComputerScanResult : IComputerScanResult
    {
        public ScanResultType ScanResultType { get; set; }

        /// <summary>
        /// Alias of ScanResultType; both read and write the same value.
        /// </summary>
        public ScanResultType ScanType
        {
            get { return ScanResultType; }
            set { ScanResultType = value; }
        }

        public string LsAgentVersion { get; set; }
        public LinkedList<string> MacAddresses { get; set; } = new LinkedList<string>();
        public List<AssetError> AssetErrors { get; set; } = new List<AssetError>();
        public long Uptime { get; set; }
        public string IpAddress { get; set; }
        public string AssetName { get; set; }
    }
}
