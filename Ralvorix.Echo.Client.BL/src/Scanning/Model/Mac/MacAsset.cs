/*
 * Describes one asset found by the Mac scan on the local machine: its identity, network, operating
 * system, credentials, port probes and per-section scan bookkeeping, plus the MacScanResult
 * produced for it. Nearly every member is a plain auto-property that a scanner fills and later
 * code reads, with no validation or cross-checks between properties. The constructor only supplies
 * an empty MacAddressCollection and a new error list. Any other reference-typed property without
 * an initializer stays null until a caller assigns it, and get-only properties without an
 * initializer keep their default value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management;
using System.Security;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.Aix;
using Ralvorix.Service.Domain.Bonjour;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.Mac;
using Ralvorix.Service.Domain.PerformanceCounters;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.Credentials;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.vCenter;
using Ralvorix.Service.Domain.Wmi;
using Ralvorix.Scanning;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.IpScanning;
using Ralvorix.Service.Utilities.MacAddresses;
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable AutoPropertyCanBeMadeGetOnly.Global

namespace Ralvorix.Echo.Client.BL.Scanning.Model.Mac;

public class MacAsset : IMac, IScanningAsset, IHasLoggingDescription
{
    /// <summary>
    /// The set compares MAC strings ignoring case, so "00:1A:2B" and "00:1a:2b" are one entry and
    /// the second add does nothing; assigning a whole new set brings in whatever comparer that set
    /// uses.
    /// </summary>
    public ISet<string> SviMacAddresses { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Holds errors recorded against the asset during the scan; the constructor replaces this list
    /// with another empty one, so each instance starts with no errors.
    /// </summary>
    public List<AssetError> AssetErrors { get; set; } = new();

    /// <summary>
    /// Keyed by an integer section identifier and starts empty, so lookups for a section not yet
    /// scanned need TryGetValue or ContainsKey to avoid KeyNotFoundException.
    /// </summary>
    public Dictionary<int, LastScannedField> SectionLastScannedTimes { get; set; } = new Dictionary<int, LastScannedField>();

    /// <summary>
    /// A list of Sections refreshed this scan. Value is the Name of the Section.
    /// </summary>
    public HashSet<string> SectionsRefreshedThisScan { get; } = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Uses the default ordinal comparer, so unlike SectionsRefreshedThisScan its keys are
    /// case-sensitive: "Software" and "software" would be two entries.
    /// </summary>
    public Dictionary<string, ScannedItemInterval> TblWaitTime { get; set; } = new();

    /// <summary>
    /// Starts at 22, the standard SSH port, until a caller sets another port.
    /// </summary>
    public int SshPort { get; set; } = 22;

    /// <summary>
    /// Starts as an empty list rather than null, so entries can be added at once.
    /// </summary>
    public List<ArpTableEntry> SnmpArpTable { get; set; } = new();
    public List<AixVitalProductData> AixVitalProductDatas { get; set; } = new();

    #region Properties

    /// <summary>
    /// After this runs, callers can add to MacAddresses without a null check, while collections
    /// with no initializer, such as DnsSdServices, Ports, HttpData or CredentialsTried, are still
    /// null.
    /// </summary>
    public MacAsset()
    {
        MacAddresses = new MacAddressCollection();
        AssetErrors = new List<AssetError>();
    }

    /// <summary>
    /// Returns the same fixed label for every asset, whatever its property values.
    /// </summary>
    public string GetScanMethod()
    {
        return "EchoClient";
    }

    public string ScanReference { get; set; }

    public string AssetUnique { get; set; }

    public bool FirstScan { get; set; }

    #region AssetID

    /// <summary>
    /// The AssetId of the asset as a string. <br/>
    /// If the AssetId is used as an integer, use <see cref="AssetIdNumeric"/>
    /// </summary>
    public string AssetID { get; set; }

    /// <summary>
    /// The AssetId of the asset as an integer. <br/>
    /// If you want to get the string representation as is, use <see cref="AssetID"/>
    /// </summary>
    public int AssetIdNumeric => int.TryParse(AssetID, out var id) ? id : 0;

    #endregion

    public AssetTypes AssetType { get; set; }

    /// <summary>
    /// Has no setter and no assignment in this class, so it always reads false.
    /// </summary>
    public bool AssetTypeDetermined { get; }

    /// <summary>
    /// Nullable, so null means no host type has been set, which differs from every HostType value.
    /// </summary>
    public HostType? HostType { get; set; }

    public ScannedBy ScannedBy { get; set; }

    public AssetCreatedBy CreatedBy { get; set; }

    public string IpAddress { get; set; }

    public string ScanMethodDescription { get; set; }
    public bool ForceFullRescan { get; set; }

    /// <summary>
    /// Value used to store whether a manually entered IP address was used to scan the asset.
    /// </summary>
    public bool ScanOnIP { get; set; }

    public bool DontPing { get; set; }
    /// <summary>
    /// Nothing initializes this, so it reads 0 unless the caller sets a timeout.
    /// </summary>
    public int PingTimeoutSeconds { get; set; }
    public bool IPIgnoreWindows { get; set; }
    public bool IPIgnoreKnownWindows { get; set; }
    public bool NoSsh { get; set; }

    public Esxi Esxi { get; set; }
    /// <summary>
    /// Starts null and holds the Mac scan result for this asset once it is assigned.
    /// </summary>
    public MacScanResult MacScanResult { get; set; }

    #endregion

    #region IScanningAsset members

    public string Description { get; set; }
    public string AssetName { get; set; }

    public bool IsAssetNameDerivedFromDns { get; set; }

    public string Model { get; set; }
    public string SerialNumber { get; set; }

    public long Uptime { get; set; }

    #region WMI Access

    /// <summary>
    /// None of these WMI and registry handles is created by this class, so on a Mac asset they stay
    /// null unless a caller assigns them.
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

    #endregion

    /// <summary>
    /// The constructor sets this to a MacAddressCollection, which keeps insertion order and
    /// duplicates; the setter lets a caller swap in another IMacAddressCollection.
    /// </summary>
    public IMacAddressCollection MacAddresses { get; set; }
    public List<BonjourService> DnsSdServices { get; set; }
    public IUpnp UpnpInfo { get; set; }

    public ISnmp SnmpInfo { get; set; }

    /// <summary>
    /// Get-only with no initializer, so it is always null on this class.
    /// </summary>
    public List<Relation> Relations { get; }

    public LinuxScanResult LinuxScanResult { get; set; }

    public DeprecatedLinuxScanResult DeprecatedLinuxScanResult { get; set; }

    public string Sudo { get; set; }

    public bool DmidecodeNotInstalled { get; set; }

    public string Manufacturer { get; set; }

    /// <summary>
    /// Get-only and never assigned, so it reads null; the addresses themselves are kept in
    /// MacAddresses.
    /// </summary>
    public string Mac { get; }

    public string SystemSKU { get; set; }

    public bool SameSubnet { get; set; }
    public bool LoginSucceeded { get; set; }

    public bool IsSolaris { get; set; }
    public string Hostname { get; set; }
    public string LsAgentVersion { get; set; }
    /// <summary>
    /// These nullable timestamps are null when no time has been stored, unlike LoggedOn, whose
    /// non-nullable DateTime defaults to DateTime.MinValue.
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
    /// None of these three flags has a setter or an assignment here, so each always reads false.
    /// </summary>
    public bool IsVistaOrLater { get; }

    public bool IsPreWindowsVista { get; }

    public bool IsWin2000 { get; }

    /// <summary>
    /// The destination to use when an SMB connection is set up to the asset on port 445.
    /// </summary>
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

    public string Login { get; set; }

    /// <summary>
    /// Kept as a SecureString so the password is not held as an ordinary immutable managed string;
    /// copying it into a string loses that benefit.
    /// </summary>
    public SecureString Password { get; set; }

    /// <summary>
    /// Get-only and never assigned here, so it is null; the credentials tried and used are tracked
    /// in the two settable lists below.
    /// </summary>
    public KeyRing Credentials { get; }

    public List<ICredential> CredentialsTried { get; set; }

    public List<ICredential> CredentialsUsed { get; set; }

    public bool ScanSuccessful { get; set; }

    /// <summary>
    /// Get-only without an initializer, so it reads null.
    /// </summary>
    public ExtraDebugInfo DebugInfo { get; }

    public IPortScanner PortScanner { get; set; }
    public bool FTP { get; set; }
    public string FtpHeader { get; set; }
    public bool HTTP { get; set; }
    public bool HTTPS { get; set; }
    /// <summary>
    /// An untyped ArrayList, so readers get each entry as object and must cast it.
    /// </summary>
    public ArrayList HardDisks { get; set; }
    public List<HttpInfo> HttpData { get; set; }
    public string HttpsServer { get; set; }
    public string HttpServer { get; set; }
    public string HttpTitle { get; set; }
    /// <summary>
    /// Both header lists are get-only with no initializer, so they read null and cannot be replaced
    /// from outside.
    /// </summary>
    public List<string> HttpsCertificateIssuers { get; }
    public List<string> HttpHeaderWwwAuthenticate { get; }
    public bool JetDirect { get; set; }
    public string Location { get; set; }
    public Printer MyPrinterInfo { get; set; }
    public bool SIP { get; set; }
    public bool SMTP { get; set; }
    public string SMTPHeader { get; set; }
    public bool SNMP { get; set; }
    public bool SSH { get; set; }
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
    public int PingTTL { get; set; }
    public bool AlreadyCheckedDnsName { get; set; }
    public string HardwareVersion { get; set; }
    public string SoftwareVersion { get; set; }
    public string FirmwareVersion { get; set; }
    public string DeviceVersion { get; set; }
    public string DomainAdsi { get; set; }
    public string ADsite { get; set; }
    public string Bias { get; set; }
    public string UserName { get; set; }
    public string UserDomain { get; set; }
    public string NetbiosName { get; set; }
    public string NetbiosDomain { get; set; }
    public bool Is64Bit { get; set; }
    public DateTime LoggedOn { get; set; }
    public bool IsNotCurrentDomain { get; set; }
    public string OU { get; set; }
    public string OtherTypeDescription { get; set; }
    public bool PartOfDomain { get; set; }
    public string LoggedOnUserSID { get; set; }
    public bool IsRPCUnavailable { get; set; }
    public List<string> FallBackTargets { get; set; }
    public int WindowsProductType { get; set; }
    public string WindowsServicePack { get; set; }
    public string FQDN { get; set; }
    public WindowsVersion WindowsVersion { get; set; }
    public bool SavePingedIP { get; set; }
    public int SipPort { get; set; }
    /// <summary>
    /// Keyed by integer port number and null until assigned, so readers must check for null before
    /// indexing.
    /// </summary>
    public Dictionary<int, bool> Ports { get; set; }
    public VCenter VCenter { get; set; }
    public bool IsWindows10OrLater { get; set; }

    /// <summary>
    /// Get-only with no initializer, so the logging description is null for every instance.
    /// </summary>
    public string LoggingDescription { get; }

    public int RebootShutdownAfterScan { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public int ShutdownTime { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public string ShutdownMsg { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public List<InterfaceInfo> SnmpInterfaceInfo { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public bool IpForwarding { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public bool FallBack { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public List<string> oidDataList { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public PerformanceMetrics PerformanceMetrics { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public AssetWmiInfo WmiInfo { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

    /// <summary>
    /// The Cisco lists start null, like the other list properties that have no initializer.
    /// </summary>
    public List<CiscoAccessPoint> CiscoAccessPoints { get; set; }

    public List<CiscoWirelessClient> CiscoWirelessClients { get; set; }
    public bool IsAix { get; set; }
    public bool IsDnsTargetMismatch { get; set; }

    #endregion
}
