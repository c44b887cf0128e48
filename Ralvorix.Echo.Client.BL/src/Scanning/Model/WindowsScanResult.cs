/*
 * Gathers what one scan of a Windows computer produced into a single object that implements
 * IComputerScanResult. Every collection property starts as an empty list, linked list or
 * dictionary, so scanners can add entries without null checks and readers can iterate even when a
 * section found nothing. The class holds data only and has no methods. Many of its item types
 * write their own XML through ToXml.
 */
using System.Collections.Generic;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Service.Domain.CertificateScanning;
using Ralvorix.Service.Domain.HyperV;
using Ralvorix.Service.Domain.SQL_Server;
using Ralvorix.Service.Domain.WindowsCluster;
using Ralvorix.Service.Utilities.BaseClasses;
using Certificate = Ralvorix.Service.Domain.CertificateScanning.Certificate;
using FirewallRule = Ralvorix.Service.Domain.FirewallRule;
using SqlServer = Ralvorix.Service.Domain.SQL_Server.SqlServer;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class WindowsScanResult : IComputerScanResult
    {
        public ScanResultType ScanResultType { get; set; }
        public IComputerScan BasicScan { get; set; }
        public List<AssetError> AssetErrors { get; set; } = new List<AssetError>();
        public string LsAgentVersion { get; set; }
        public long Uptime { get; set; }
        public string IpAddress { get; set; }
        public string AssetName { get; set; }
        /// <summary>
        /// A LinkedList rather than a List, so addresses are added at either end with AddFirst or
        /// AddLast and cannot be read by index.
        /// </summary>
        public LinkedList<string> MacAddresses { get; set; } = new LinkedList<string>();
        public List<SoftwareInfo> SoftwareList { get; set; } = new List<SoftwareInfo>();
        public List<ScanFileInfo> ScanFileInfo { get; set; } = new List<ScanFileInfo>();
        public List<RegistryInfo> RegistryInfo { get; set; } = new List<RegistryInfo>();
        public List<SerialInfo> SerialNumbers { get; set; } = new List<SerialInfo>();
        public List<Monitor> Monitors { get; set; } = new List<Monitor>();
        public List<MappedDrive> MappedDrives { get; set; } = new List<MappedDrive>();
        public List<ActiveXInfo> ActiveX { get; set; } = new List<ActiveXInfo>();
        public List<InternetExplorerExtensionInfo> IeExtensions { get; set; } = new List<InternetExplorerExtensionInfo>();
        /// <summary>
        /// Unlike the properties around it, this setter is internal, so only code in the same
        /// assembly can replace the list, while any caller can still add to it.
        /// </summary>
        public List<InternetExplorerBarInfo> IeBars { get; internal set; } = new List<InternetExplorerBarInfo>();
        public List<InternetExplorerBrowserObjectInfo> IeBrowserObjectHelpers { get; set; } = new List<InternetExplorerBrowserObjectInfo>();

        /// <summary>
        /// WMI query output is grouped by Section. Each section maps to a list of ScanCollection,
        /// and each collection holds ScanRecord or nested ScanObject entries.
        /// </summary>
        public Dictionary<Section, List<ScanCollection>> WmiData { get; set; } =
            new Dictionary<Section, List<ScanCollection>>();

        public List<UserInGroupInfo> UsersInGroup { get; set; } = new List<UserInGroupInfo>();
        public List<UsbDevice> UsbDevices { get; set; } = new List<UsbDevice>();
        /// <summary>
        /// SqlServer here is the domain type chosen by the alias from
        /// Ralvorix.Service.Domain.SQL_Server, not the SqlServerInfo model in this namespace.
        /// Certificate and FirewallRule are aliased the same way.
        /// </summary>
        public List<SqlServer> SqlServers { get; set; } = new List<SqlServer>();
        public List<WindowsCluster> WindowsClusters { get; set; } = new List<WindowsCluster>();
        public List<WindowsClusterLog> WindowsClusterLogs { get; set; } = new List<WindowsClusterLog>();
        public List<HyperVLog> HyperVLogs { get; set; } = new List<HyperVLog>();
        public List<SharePermissionInfo> SharePermissions { get; set; } = new List<SharePermissionInfo>();
        public List<Certificate> WindowsCertificates { get; set; } = new List<Certificate>();
        public List<FirewallRule> FirewallRules { get; set; } = new List<FirewallRule>();
    }
}
