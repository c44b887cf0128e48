/*
 * Gathers an asset's identity, network, hardware and user fields with per-scan state: errors, Mac
 * and WMI results, a port scanner, per-section scan times and wait intervals.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Mac;
using Ralvorix.Service.Domain.Wmi;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.IpScanning;
using Ralvorix.Service.Utilities.MacAddresses;

namespace Ralvorix.Service.Domain.Scanning
{
    /// <summary>
    /// The asset that one scan fills, as the scanning code reads and writes it.
    /// </summary>
    public interface IScanningAsset : IHasLoggingDescription
    {
        string AssetID { get; set; }
        /// <summary>
        /// Has no setter here, unlike the string AssetID, so the scanning code can read it but not
        /// assign it through this interface.
        /// </summary>
        int AssetIdNumeric { get; }
        string AssetName { get; set; }
        string Description { get; set; }
        string IpAddress { get; set; }
        string Model { get; set; }
        string SerialNumber { get; set; }
        long Uptime { get; set; }
        string UserName { get; set; }
        string UserDomain { get; set; }
        string SSHServer { get; set; }
        bool ForceFullRescan { get; set; }
        IMacAddressCollection MacAddresses { get; set; }
        List<AssetError> AssetErrors { get; set; }
        MacScanResult MacScanResult { get; set; }
        IPortScanner PortScanner { get; set; }
        AssetWmiInfo WmiInfo { get; set; }
        Dictionary<int, LastScannedField> SectionLastScannedTimes { get; set; }
        /// <summary>
        /// Has no setter, so the set can only be changed in place, never replaced through this
        /// interface.
        /// </summary>
        HashSet<string> SectionsRefreshedThisScan { get; }
        Dictionary<string, ScannedItemInterval> TblWaitTime { get; set; }
    }
}
