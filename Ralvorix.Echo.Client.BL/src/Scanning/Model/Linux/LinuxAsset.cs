/*
 * Holds the state of one scan target for the Echo client: identity, addresses, open ports,
 * protocol probe results, credentials, OS details and per-section scan bookkeeping. Nearly every
 * member is an auto-property that other scanning code sets and reads, so the class runs no
 * scanning itself. The computed members are the numeric form of AssetID, whether an asset type is
 * set, fixed Windows-version answers, lists built fresh on each read, and a logging label that
 * picks the IP address or the unique key. Some collections start empty so callers can add to them
 * at once, while the others stay null until assigned.
 */
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.Aix;
using Ralvorix.Service.Domain.Bonjour;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Mac;
using Ralvorix.Service.Domain.PerformanceCounters;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Domain.vCenter;
using Ralvorix.Service.Domain.Wmi;
using Ralvorix.Scanning;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.Credentials;
using Ralvorix.Service.Utilities.Extensions;
using Ralvorix.Service.Utilities.IpScanning;
using Ralvorix.Service.Utilities.MacAddresses;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management;
using System.Security;

namespace Ralvorix.Echo.Client.BL.Scanning.Model.Linux
{
    public class LinuxAsset : ILinux, IScanningAsset, IHasLoggingDescription
    {
        #region ILINUX
        /// <summary>
        /// Returns the same constant on every call, whatever the asset's state, so it reports the
        /// scan source rather than anything learned about the host.
        /// </summary>
        public string GetScanMethod()
        {
            return "EchoClient";
        }


        public string ScanReference { get; set; }

        public string AssetUnique { get; set; }

        public bool FirstScan { get; set; }


        public string AssetID { get; set; }

        /// <summary>
        /// Parses AssetID through the AsInt32 extension on every read and caches nothing, so a new
        /// AssetID is reflected at once; what it yields for a null or non-numeric ID depends on
        /// that extension.
        /// </summary>
        public int AssetIdNumeric
        {
            get
            {
                return AssetID.AsInt32();
            }
        }

        public AssetTypes AssetType { get; set; }

        /// <summary>
        /// True for any AssetType other than None, so setting AssetType back to None makes this
        /// false again.
        /// </summary>
        public bool AssetTypeDetermined
        {
            get
            {
                return AssetType != AssetTypes.None;
            }
        }

        /// <summary>
        /// Nullable, so null means no host type has been set, which differs from any enum member.
        /// </summary>
        public HostType? HostType { get; set; }

        public ScannedBy ScannedBy { get; set; }

        public string IpAddress { get; set; }

        public string ScanMethodDescription { get; set; }

        public bool ForceFullRescan { get; set; }

        #region PingProtocol
        public bool ScanOnIP { get; set; }

        public bool DontPing { get; set; }

        public int PingTimeoutSeconds { get; set; }

        public bool IPIgnoreWindows { get; set; }

        public bool IPIgnoreKnownWindows { get; set; }

        public bool NoSsh { get; set; }

        public bool SavePingedIP { get; set; }

        public int SipPort { get; set; }

        #endregion

        /// <summary>
        /// Has no initializer, unlike the collections near the end of the class, so it is null
        /// until some caller assigns a dictionary.
        /// </summary>
        public Dictionary<int, bool> Ports { get; set; }

        public VCenter VCenter { get; set; }

        public Esxi Esxi { get; set; }

        public MacScanResult MacScanResult { get; set; }

        public AssetCreatedBy CreatedBy { get; set; }

        public string Description { get; set; }

        public string AssetName { get; set; }

        public bool IsAssetNameDerivedFromDns { get; set; }

        public string Model { get; set; }

        public string SerialNumber { get; set; }

        public long Uptime { get; set; }

        /// <summary>
        /// These System.Management objects are only stored here; the registry method parameters,
        /// the registry class, the scopes and the connection options are created and used by
        /// whatever code assigns them.
        /// </summary>
        public ManagementBaseObject MboParamsBIN { get; set; }

        public ManagementBaseObject MboParamsDword { get; set; }

        public ManagementBaseObject MboParamsQword { get; set; }

        public ManagementBaseObject MboParamsEnumKey { get; set; }

        public ManagementBaseObject MboParamsEnumValues { get; set; }

        public ManagementBaseObject MboParamsExpanded { get; set; }

        public ManagementBaseObject MboParamsMulti { get; set; }

        public ManagementBaseObject MboParamsString { get; set; }

        public ManagementClass Objregistry { get; set; }

        public ManagementScope OmsRegistry { get; set; }

        public ManagementScope OmsWMI { get; set; }

        public ManagementScope OmsVirtualization { get; set; }

        public ConnectionOptions Options { get; set; }

        public IMacAddressCollection MacAddresses { get; set; }

        public List<BonjourService> DnsSdServices { get; set; }

        public IUpnp UpnpInfo { get; set; }

        public ISnmp SnmpInfo { get; set; }

        /// <summary>
        /// Builds a new empty list on each read, so items added to the returned list are not kept
        /// and the next read starts empty again.
        /// </summary>
        public List<Relation> Relations
        {
            get
            {
                return new List<Relation>();
            }
        }


        public List<CiscoAccessPoint> CiscoAccessPoints { get; set; }

        public List<CiscoWirelessClient> CiscoWirelessClients { get; set; }

        public LinuxScanResult LinuxScanResult { get; set; }

        public DeprecatedLinuxScanResult DeprecatedLinuxScanResult { get; set; }


        public string Sudo { get; set; }

        public bool DmidecodeNotInstalled { get; set; }

        public string Manufacturer { get; set; }

        public string Mac { get; }

        public string SystemSKU { get; set; }

        public bool SameSubnet { get; set; }

        /// <summary>
        /// Starts at 22, the standard SSH port, and a caller can replace it before connecting.
        /// </summary>
        public int SshPort { get; set; } = 22;

        public int RebootShutdownAfterScan { get; set; }

        public int ShutdownTime { get; set; }

        public string ShutdownMsg { get; set; }

        public List<InterfaceInfo> SnmpInterfaceInfo { get; set; }

        public bool IpForwarding { get; set; }

        public bool FallBack { get; set; }

        public List<string> oidDataList { get; set; }

        public bool LoginSucceeded { get; set; }

        public bool IsSolaris { get; set; }

        public bool IsAix { get; set; }

        public bool IsDnsTargetMismatch { get; set; }

        #endregion

        #region ASSET
        public string Hostname { get; set; }

        public string LsAgentVersion { get; set; }

        /// <summary>
        /// A null value means no agent time is recorded, whereas LoggedOn further down is
        /// non-nullable and reads DateTime.MinValue until set.
        /// </summary>
        public DateTime? LastLsAgent { get; set; }

        public string LsAgentVersionThroughRelay { get; set; }

        public DateTime? LastLsAgentThroughRelay { get; set; }

        public string LsAgentVersionDirect { get; set; }

        public DateTime? LastLsAgentDirect { get; set; }

        public LsAgentScanSource LsAgentScanSource { get; set; }

        public string IpAddressV6 { get; set; }

        public string OldIpAddress { get; set; }

        public ScanMethod ScanMethod { get; set; }

        public string OScode { get; set; }

        public string OSVersion { get; set; }

        public string OSBuildNumber { get; set; }

        /// <summary>
        /// These three answers are constants and do not depend on OScode, OSVersion or
        /// OSBuildNumber, so this asset reports itself as pre-Vista, not Vista-or-later and not
        /// Windows 2000.
        /// </summary>
        public bool IsVistaOrLater { get { return false; } }
        public bool IsPreWindowsVista { get { return true; } }
        public bool IsWin2000 { get { return false; } }


        public string ScanDestination { get; set; }

        public string Domain { get; set; }

        public string Programfiles { get; set; }

        public string ProgramfilesX86 { get; set; }

        public string SystemDrive { get; set; }

        public string SystemRoot { get; set; }

        public string ProgramData { get; set; }

        public string Windir { get; set; }

        public string AllUsersProfile { get; set; }

        public bool StopScanning { get; set; }

        public PerformanceMetrics PerformanceMetrics { get; set; }

        #endregion
        #region Echo Network

        public string Login { get; set; }

        /// <summary>
        /// Kept as a SecureString next to Login; the class holds only the reference and never reads
        /// the value.
        /// </summary>
        public SecureString Password { get; set; }

        public KeyRing Credentials { get; }

        public List<ICredential> CredentialsTried { get; set; }

        public List<ICredential> CredentialsUsed { get; set; }

        public bool ScanSuccessful { get; set; }

        public ExtraDebugInfo DebugInfo { get; }

        public IPortScanner PortScanner { get; set; }

        #endregion
        #region Echo Port
        public bool FTP { get; set; }

        public string FtpHeader { get; set; }

        public bool HTTP { get; set; }

        public bool HTTPS { get; set; }

        /// <summary>
        /// An untyped ArrayList, so its elements come back as object and readers must cast them to
        /// whatever type the writer stored.
        /// </summary>
        public ArrayList HardDisks { get; set; }

        public List<HttpInfo> HttpData { get; set; }
        public string HttpsServer { get; set; }

        public string HttpServer { get; set; }

        public string HttpTitle { get; set; }

        /// <summary>
        /// Like Relations, each read returns a new empty list, so issuers added through this getter
        /// are not kept.
        /// </summary>
        public List<string> HttpsCertificateIssuers
        {
            get { return new List<string>(); }
        }

        /// <summary>
        /// Each read returns a new empty list, so values added to it are not kept between reads.
        /// </summary>
        public List<string> HttpHeaderWwwAuthenticate
        {
            get { return new List<string>(); }
        }
        public bool JetDirect { get; set; }


        public string Location { get; set; }


        public Printer MyPrinterInfo { get; set; }

        public bool SIP { get; set; }

        public bool SMTP { get; set; }

        public string SMTPHeader { get; set; }


        public bool SNMP { get; set; }


        public bool SSH { get; set; }
        #endregion
        #region asset linux snmp
        public bool IsPrinter { get; set; }

        public bool IsCisco { get; set; }

        public string CiscoName { get; set; }

        public bool IsNetwork { get; set; }

        public bool IsWindowsSnmp { get; set; }

        public string ObjectID { get; set; }

        public bool Port139Open { get; set; }

        public bool Port135Open { get; set; }

        public bool Port445Open { get; set; }

        public string VersionMajor { get; set; }

        public string VersionMinor { get; set; }

        public bool IsApache { get; set; }

        public string DNSName { get; set; }

        public string SSHServer { get; set; }
        #endregion
        #region asset linux icmp

        public int PingTTL { get; set; }

        public bool AlreadyCheckedDnsName { get; set; }
        #endregion
        #region asset windows snmp v3
        /// <summary>
        /// Compares entries with OrdinalIgnoreCase, so "AA:BB" and "aa:bb" count as one entry and
        /// adding the second one does nothing.
        /// </summary>
        public ISet<string> SviMacAddresses { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public string HardwareVersion { get; set; }

        public string SoftwareVersion { get; set; }

        public string FirmwareVersion { get; set; }

        #endregion
        #region asset windows rpc iis setup smb

        public string DeviceVersion { get; set; }

        public string DomainAdsi { get; set; }

        public string ADsite { get; set; }

        public string Bias { get; set; }

        public string UserName { get; set; }

        public string UserDomain { get; set; }

        public string NetbiosName { get; set; }

        public string NetbiosDomain { get; set; }

        public bool Is64Bit { get; set; }

        /// <summary>
        /// Non-nullable, so an unset logon time reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime LoggedOn { get; set; }

        public bool IsNotCurrentDomain { get; set; }

        public string OU { get; set; }

        public string OtherTypeDescription { get; set; }

        public bool PartOfDomain { get; set; }

        public string LoggedOnUserSID { get; set; }

        public bool IsRPCUnavailable { get; set; }

        public int WindowsProductType { get; set; }

        public string WindowsServicePack { get; set; }

        public string FQDN { get; set; }

        public WindowsVersion WindowsVersion { get; set; }

        public AssetWmiInfo WmiInfo { get; set; }

        public bool IsWindows10OrLater { get; set; }
        #endregion

        /// <summary>
        /// Starts as an empty list so errors can be appended without a null check; assigning null
        /// later would remove that guarantee.
        /// </summary>
        public List<AssetError> AssetErrors { get; set; } = new List<AssetError> { };

        /// <summary>
        /// Keyed by an integer section identifier and empty at construction.
        /// </summary>
        public Dictionary<int, LastScannedField> SectionLastScannedTimes { get; set; } = new Dictionary<int, LastScannedField>();

        /// <summary>
        /// Get-only, so the set itself cannot be replaced, though it can be cleared or filled;
        /// names compare case-insensitively, so "Disks" and "disks" are one entry.
        /// </summary>
        public HashSet<string> SectionsRefreshedThisScan { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);


        /// <summary>
        /// Uses the default string comparer, which is case-sensitive, unlike
        /// SectionsRefreshedThisScan, so keys that differ only in case stay separate here.
        /// </summary>
        public Dictionary<string, ScannedItemInterval> TblWaitTime { get; set; } = new Dictionary<string, ScannedItemInterval>();

        /// <summary>
        /// These three lists start empty so callers can append fallback targets, ARP entries or AIX
        /// product data at once.
        /// </summary>
        public List<string> FallBackTargets { get; set; } = new List<string>();

        public List<ArpTableEntry> SnmpArpTable { get; set; } = new List<ArpTableEntry>();

        public List<AixVitalProductData> AixVitalProductDatas { get; set; } = new List<AixVitalProductData>();

        /// <summary>
        /// Picks the label used in log lines: IpAddress when the AsIP extension accepts it,
        /// otherwise AssetUnique, so an asset known only by its unique key still gets a label.
        /// </summary>
        public string LoggingDescription
        {
            get
            {
                if (this.IpAddress.AsIP()) {
                    return this.IpAddress;
                } else {
                    return this.AssetUnique;
                }
            }
        }
    }
}
