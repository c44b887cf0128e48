/*
 * Holds everything one scan learns about a single network asset: its identity keys, addresses, OS
 * and hardware details, credentials, open-service flags and per-protocol results. Scanners fill
 * these values in through plain field-backed properties, and later code reads them back. A few
 * setters do more than store. AssetID keeps a numeric copy in step. AssetType marks the type as
 * determined, while SetProvisionalAssetType and ResetAssetType clear that mark. Model,
 * Manufacturer, SerialNumber and SystemSKU pass every value through the IDataTranslator given to
 * the two-argument constructor, so those setters need an instance built with it.
 * LoggingDescription turns whichever identity and scan-method values are present into one summary
 * line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using Ralvorix.Service.Domain.Aix;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Mac;
using Ralvorix.Service.Domain.PerformanceCounters;
using Ralvorix.Service.Domain.Wmi;
using Ralvorix.Service.Domain.vCenter;
using Ralvorix.Service.Domain.Bonjour;
using Ralvorix.Service.Utilities.Credentials;
using Ralvorix.Service.Utilities.IpScanning;
using Ralvorix.Service.Utilities.MacAddresses;
using Ralvorix.Service.Utilities.BaseClasses;
using AssetTypes = Ralvorix.Service.Utilities.BaseClasses.AssetTypes;
using Ralvorix.Scanning;
using Ralvorix.Service.Logging;
using System.Text.Json;
using o=Ralvorix.Service.Domain.Unopinionated.Obfuscation;

namespace Ralvorix.Service.Domain.Scanning
{
  /// <summary>
  /// use instead <see cref="IScanningAsset"/>, or even better: <see cref="IAsset"/>
  /// </summary>
  public class ScanningAsset : ILinux, IScanningAsset, IHasLoggingDescription, IMac
  {
    /// <summary>
    /// Leaves _dataTranslator null, so this instance only works where Model, Manufacturer,
    /// SerialNumber and SystemSKU are never assigned, because their setters call through the
    /// translator.
    /// </summary>
    public ScanningAsset(string scanReference)
    {
      // Only the scan reference is stored; AssetUnique stays null until assigned, which also makes
      // ToString return null.
      ScanReference = scanReference;
    }
    /// <summary>
    /// Use this constructor whenever translated hardware fields will be set, since it is the only
    /// way to supply the translator.
    /// </summary>
    public ScanningAsset(string scanReference, IDataTranslator dataTranslator)
    {
      ScanReference = scanReference;
      // A null translator is rejected here rather than failing later inside a property setter, so
      // instances built this way can always translate.
      _dataTranslator = dataTranslator ?? throw new ArgumentNullException(o.bx(1714550056));
    }

    #region Various Attributes

    /// <summary>
    /// Readonly and set only by the two-argument constructor; the Model, Manufacturer, SerialNumber
    /// and SystemSKU setters depend on it.
    /// </summary>
    private readonly IDataTranslator _dataTranslator;
    private string _scanReference;
    private string _assetUnique;
    private bool _firstScan;
    private string _assetId = string.Empty;
    /// <summary>
    /// -1 means AssetID is not a whole number; this value is only changed through the AssetID
    /// setter.
    /// </summary>
    private int _assetIdNumeric = -1;
    private AssetTypes _assetType;
    /// <summary>
    /// False until AssetType is assigned directly; provisional and reset assignments keep it false.
    /// </summary>
    private bool _assetTypeDetermined;
    /// <summary>
    /// Nullable so that a host type never reported over SMB stays distinguishable from any real
    /// enum value.
    /// </summary>
    private HostType? _hostType;
    private ScannedBy _scannedBy;
    private AssetCreatedBy _createdBy;
    private string _ipAddress = string.Empty;
    private string _ipAddressV6 = string.Empty;
    private string _oldIpAddress = string.Empty;
    private string _assetName = string.Empty;
    private bool _isAssetNameDerivedFromDns;
    public string Contact = string.Empty;
    private string _description = string.Empty;
    private string _model = string.Empty;
    private string _deviceReportedModel = string.Empty;
    private string _manufacturer = string.Empty;
    private string _serialNumber = string.Empty;
    private string _vesaManufacturerCode = string.Empty;
    private string _systemSku = string.Empty;
    private long _uptime;
    public string ComputerSystemProductVersion = string.Empty;
    public string LsPushVersion = string.Empty;
    private string _lsAgentVersion = string.Empty;
    private DateTime? _lastLsAgent;
    private string _lsAgentVersionThroughRelay = string.Empty;
    private DateTime? _lastLsAgentThroughRelay;
    private string _lsAgentVersionDirect = string.Empty;
    private DateTime? _lastLsAgentDirect;
    private LsAgentScanSource _lsAgentScanSource;
    private ScanMethod _scanMethod;
    public bool DoFallbackScanning = true;
    private string _scanMethodDescription = string.Empty;
    private bool _forceFullRescan;
    private bool _scanOnIp;
    private bool _dontPing;
    /// <summary>
    /// Default ping wait of 4 seconds, used until a caller overrides it.
    /// </summary>
    private int _pingTimeoutSeconds = 4;
    private bool _ipIgnoreWindows;
    private bool _ipIgnoreKnownWindows;
    private bool _noSsh;
    /// <summary>
    /// Starts at the standard SSH port 22.
    /// </summary>
    private int _sshPort = 22;
    private bool _savePingedIp;
    /// <summary>
    /// Starts at the standard SIP port 5060.
    /// </summary>
    private int _sipPort = 5060;
    /// <summary>
    /// Null until a caller assigns a port map; readers must check for null before looking up a
    /// port.
    /// </summary>
    private Dictionary<int, bool> _ports;
    private string _scanDestination;
    private string _domain = string.Empty;
    private string _domainAdsi = string.Empty;
    private string _adSite = string.Empty;
    private string _bias = string.Empty;
    private string _userName = string.Empty;
    private string _userDomain = string.Empty;
    private string _netbiosName;
    private string _netbiosDomain;
    private Dictionary<int, LastScannedField> _sectionLastScannedTimes;
    /// <summary>
    /// Readonly and case-insensitive, so section names differing only in case count as one
    /// refreshed section.
    /// </summary>
    private readonly HashSet<string> _sectionsRefreshedThisScan = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Starts case-insensitive, but the TblWaitTime setter can swap in a dictionary with a
    /// different comparer.
    /// </summary>
    private Dictionary<string, ScannedItemInterval> _tblWaitTime = new Dictionary<string, ScannedItemInterval>(StringComparer.OrdinalIgnoreCase);
    private bool _is64Bit;
    private DateTime _loggedOn;
    private bool _isNotCurrentDomain;
    private string _ou = string.Empty;
    private string _otherTypeDescription = string.Empty;
    /// <summary>
    /// Defaults to true, so an asset counts as domain-joined until a scan says otherwise.
    /// </summary>
    private bool _partOfDomain = true;
    private string _loggedOnUserSid = string.Empty;
    private string _userUpn = string.Empty;
    private bool _isRpcUnavailable;
    private List<string> _fallBackTargets = new List<string>();
    private int _windowsProductType;
    private string _windowsServicePack;
    private string _fqdn = string.Empty;
    private string _osCode;
    private WindowsVersion _windowsVersion;
    private string _osVersion;
    private string _osBuildNumber;
    private IMacAddressCollection _macAddresses;
    private ISet<string> _sviMacAddresses = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    private List<BonjourService> _dnsSdServices;
    private IUpnp _upnpInfo;
    private ISnmp _snmpInfo;
    private string _programFiles = string.Empty;
    private string _programFilesX86 = string.Empty;
    private string _systemDrive = string.Empty;
    private string _systemRoot = string.Empty;
    private string _programData = string.Empty;
    private string _windir = string.Empty;
    private string _allUsersProfile = string.Empty;
    private bool _stopScanning;
    private string _login = string.Empty;
    private System.Security.SecureString _password;
    /// <summary>
    /// Created once and exposed without a setter, so the same key ring lasts for the object's
    /// lifetime.
    /// </summary>
    private readonly KeyRing _credentials = new KeyRing();
    private List<ICredential> _credentialsTried = new List<ICredential>();
    private List<ICredential> _credentialsUsed = new List<ICredential>();
    private bool _scanSuccessful;
    private readonly ExtraDebugInfo _debugInfo = new ExtraDebugInfo();
    private IPortScanner _portScanner;
    private bool _ftp;
    private string _ftpHeader = string.Empty;
    private bool _http;
    private bool _https;
    private ArrayList _hardDisks = new ArrayList();
    private List<HttpInfo> _httpData = new List<HttpInfo>();
    private string _httpsServer = string.Empty;
    private string _httpServer = string.Empty;
    private string _httpTitle = string.Empty;
    private readonly List<string> _httpsCertificateIssuers = new List<string>();
    private readonly List<string> _httpHeaderWwwAuthenticate = new List<string>();
    private bool _jetDirect;
    private string _location = string.Empty;
    private Printer _myPrinterInfo = new Printer();
    private bool _sip;
    private bool _smtp;
    private string _smtpHeader = string.Empty;
    private bool _snmp;
    private bool _ssh;
    private bool _isPrinter;
    private bool _isCisco;
    private string _ciscoName = string.Empty;
    private bool _isNetwork;
    private bool _isWindowsSnmp;
    private string _objectId = string.Empty;
    private bool _port139Open;
    private bool _port135Open;
    private bool _port445Open;
    private string _versionMajor = string.Empty;
    private string _versionMinor = string.Empty;
    private bool _isApache;
    private string _dnsName = string.Empty;
    private string _sshServer = string.Empty;
    private int _pingTtl;
    private bool _alreadyCheckedDnsName;
    private string _hardwareVersion = string.Empty;
    private string _softwareVersion = string.Empty;
    private string _firmwareVersion = string.Empty;
    private string _deviceVersion = string.Empty;
    private string _hostname = string.Empty;
    public IUpsSnmpInfo UpsSnmpInfo;
    private bool _loginSucceeded;
    private bool _isSolaris;
    private bool _isAix;
    private bool _sameSubnet;
    private int _rebootShutdownAfterScan;
    /// <summary>
    /// Default shutdown delay of 15, kept until ShutdownTime is set.
    /// </summary>
    private int _shutdownTime = 15;
    private string _shutdownMsg = string.Empty;
    private List<InterfaceInfo> _snmpInterfaceInfo;
    private List<ArpTableEntry> _snmpArpTable;
    private List<CiscoAccessPoint> _ciscoAccessPoints;
    private List<CiscoWirelessClient> _ciscoWirelessClients;
    private bool _ipForwarding;
    private VCenter _vCenter;
    private Esxi _esxi;
    private MacScanResult _macScanResult;
    private LinuxScanResult _linuxScanResult;
    private DeprecatedLinuxScanResult _deprecatedLinuxScanResult;
    private string _sudo;
    private bool _dmidecodeNotInstalled;
    /// <summary>
    /// Starts empty rather than null, so errors can be added without first creating the list.
    /// </summary>
    private List<AssetError> _assetErrors = new List<AssetError>();
    private readonly List<Relation> _relations = new List<Relation>();
    private bool _isAzureAdJoined;
    private bool _fallBack;
    private List<string> _oidDataList = new List<string>();
    private PerformanceMetrics _performanceMetrics;
    private AssetWmiInfo _wmiInfo = new AssetWmiInfo();
    private bool _isWindows10OrLater;
    private bool _alreadyCheckedMacAddresses;
    private bool _isDnsTargetMismatch;
    private List<AixVitalProductData> _aixVitalProductDatas = new List<AixVitalProductData>();
    #endregion

    /// <summary>
    /// Uses AssetUnique as the text form, so it returns null when AssetUnique was never set.
    /// </summary>
    public override string ToString()
    {
      return AssetUnique;
    }

    /// <summary>
    /// This unique identifier is used in association with the CreatedBy colummn and AssetID colum
    /// to uniquely identify the scanning session
    /// this ScanReference is the unique constraint for the MACHINE(CREATEDBY) AND JOB_RUN_ID VALUE TOGETHER
    /// Copies the 'machine' value given, combied with the unique scanning
    /// device number as it's scanning ID.
    /// </summary>
    public string ScanReference { get => _scanReference; set => _scanReference = value; }
    /// <summary>
    ///  AssetUnique Properties. Used to identify and update existing asset records.
    /// </summary>
    public string AssetUnique { get => _assetUnique; set => _assetUnique = value; }
    /// <summary>
    /// If this is the first time that this asset was scanned
    /// </summary>
    public bool FirstScan { get => _firstScan; set => _firstScan = value; }
    /// <summary>
    /// AssetID Properties. 1 of 2 key columns when updating asset records.
    /// </summary>
    public string AssetID
    {
      // Returns the raw string; AssetIdNumeric gives the parsed form.
      get => _assetId;
      set
      {
        // Assigning the same value again does nothing, so the numeric copy is not reparsed.
        if (_assetId == value) return;

        _assetId = value;
        // int.TryParse with default settings accepts surrounding whitespace and a sign. For
        // example, "42" and " 42 " both give 42, while "abc", "" and null give -1. The string "-1"
        // also gives -1, so the numeric value alone cannot tell it apart from a failed parse.
        SetAssetIdNumeric(int.TryParse(_assetId, out var assetIdNumeric) ? assetIdNumeric : -1);
      }
    }
    /// <summary>
    /// Read-only view that changes only when the AssetID setter stores a new string.
    /// </summary>
    public int AssetIdNumeric => _assetIdNumeric;
    /// <summary>
    /// Private, so the numeric copy cannot drift away from AssetID through outside callers.
    /// </summary>
    private void SetAssetIdNumeric(int assetIdNumeric)
    {
      _assetIdNumeric = assetIdNumeric;
    }

    /// <summary>
    /// AssetType Properties.
    /// </summary>
    public AssetTypes AssetType
    {
      // Returns the stored type whether or not it has been confirmed; check AssetTypeDetermined to
      // tell the two apart.
      get => _assetType;
      set
      {
        // Every direct assignment counts as confirmed, including AssetTypes.Undefined, so
        // assigning Undefined leaves AssetTypeDetermined true.
        _assetType = value;
        SetAssetTypeDetermined(true);
      }
    }
    /// <summary>
    /// if we know for sure that this asset is a Windows workstation etc.
    /// </summary>
    public bool AssetTypeDetermined => _assetTypeDetermined;

    /// <summary>
    /// Private; only the AssetType setter, SetProvisionalAssetType and ResetAssetType change the
    /// flag.
    /// </summary>
    private void SetAssetTypeDetermined(bool determined)
    {
      _assetTypeDetermined = determined;
    }

    /// <summary>
    /// Records a best-guess type without confirming it. A later direct AssetType assignment
    /// overrides it and sets the flag.
    /// </summary>
    public void SetProvisionalAssetType(AssetTypes assetType)
    {
      _assetType = assetType;
      SetAssetTypeDetermined(false);
    }

    /// <summary>
    /// Returns the type to Undefined and unconfirmed. Unlike assigning Undefined through AssetType,
    /// this leaves AssetTypeDetermined false.
    /// </summary>
    public void ResetAssetType()
    {
      _assetType = AssetTypes.Undefined;
      SetAssetTypeDetermined(false);
    }

    /// <summary>
    /// Host Type as defined by smb protcol
    /// </summary>
    public HostType? HostType { get => _hostType; set => _hostType = value; }
    /// <summary>
    /// Stored as given; nothing here checks it against CreatedBy or ScanMethod.
    /// </summary>
    public ScannedBy ScannedBy { get => _scannedBy; set => _scannedBy = value; }
    /// <summary>
    /// which method was used to create the asset
    /// </summary>
    public AssetCreatedBy CreatedBy { get => _createdBy; set => _createdBy = value; }

    // Network Properties
    /// <summary>
    /// Returns/Sets the IP address of the asset
    /// </summary>
    public string IpAddress { get => _ipAddress; set => _ipAddress = value; }
    /// <summary>
    /// Returns/Sets the IPV6 address of the asset
    /// </summary>
    public string IpAddressV6 { get => _ipAddressV6; set => _ipAddressV6 = value; }
    /// <summary>
    /// Returns/Sets the old IP address of the asset
    /// </summary>
    public string OldIpAddress { get => _oldIpAddress; set => _oldIpAddress = value; }
    /// <summary>
    /// Returns/Sets the MAC address of the asset
    /// </summary>
    public string Mac => MacAddresses?.GetFirst() ?? string.Empty;
    /// <summary>
    /// AssetName Properties. Can be changed to reflect a new name for the asset.
    /// </summary>
    public string AssetName { get => _assetName; set => _assetName = value; }
    /// <summary>
    /// Plain flag with no link to AssetName; callers set it when they assign a DNS-derived name.
    /// </summary>
    public bool IsAssetNameDerivedFromDns { get => _isAssetNameDerivedFromDns; set => _isAssetNameDerivedFromDns = value; }
    /// <summary>
    /// Stored as given, without the translation applied to the hardware fields below.
    /// </summary>
    public string Description { get => _description; set => _description = value; }
    /// <summary>
    /// Hardware Properties. Contains all the hardware information.
    /// </summary>
    public string Model
    {
      // Returns the value as already translated when it was set.
      get => _model;
      // The translator is applied on every set, so reading Model back may give a different string
      // from the one assigned.
      set => _model = _dataTranslator.TranslateModel(value);
    }
    /// <summary>
    /// Stored untranslated, so the device's own model text stays available next to the translated
    /// Model.
    /// </summary>
    public string DeviceReportedModel { get => _deviceReportedModel; set => _deviceReportedModel = value; }
    public string Manufacturer
    {
      get => _manufacturer;
      // Same translate-on-set rule as Model, through TranslateManufacturer.
      set => _manufacturer = _dataTranslator.TranslateManufacturer(value);
    }
    public string SerialNumber
    {
      get => _serialNumber;
      // Same translate-on-set rule as Model, through TranslateSerial.
      set => _serialNumber = _dataTranslator.TranslateSerial(value);
    }
    /// <summary>
    /// Stored as given, with no translation.
    /// </summary>
    public string VesaManufacturerCode { get => _vesaManufacturerCode; set => _vesaManufacturerCode = value; }
    /// <summary>
    /// Same translate-on-set rule as Model, through TranslateSystemSku.
    /// </summary>
    public string SystemSKU { get => _systemSku; set => _systemSku = _dataTranslator.TranslateSystemSku(value); }
    /// <summary>
    /// Stored as a raw long; no unit is applied or converted here.
    /// </summary>
    public long Uptime { get => _uptime; set => _uptime = value; }
    public string LsAgentVersion { get => _lsAgentVersion; set => _lsAgentVersion = value; }
    public DateTime? LastLsAgent { get => _lastLsAgent; set => _lastLsAgent = value; }
    public string LsAgentVersionThroughRelay { get => _lsAgentVersionThroughRelay; set => _lsAgentVersionThroughRelay = value; }
    public DateTime? LastLsAgentThroughRelay { get => _lastLsAgentThroughRelay; set => _lastLsAgentThroughRelay = value; }
    public string LsAgentVersionDirect { get => _lsAgentVersionDirect; set => _lsAgentVersionDirect = value; }
    public DateTime? LastLsAgentDirect { get => _lastLsAgentDirect; set => _lastLsAgentDirect = value; }
    /// <summary>
    /// Plain storage; nothing here ties it to the separate direct and relay version or timestamp
    /// pairs above.
    /// </summary>
    public LsAgentScanSource LsAgentScanSource { get => _lsAgentScanSource; set => _lsAgentScanSource = value; }
    public ScanMethod ScanMethod { get => _scanMethod; set => _scanMethod = value; }
    /// <summary>
    /// Returns the enum member's name, for example "Undefined" while ScanMethod is unset.
    /// LoggingDescription uses this.
    /// </summary>
    public string GetScanMethod() => ScanMethod.ToString();

    public string ScanMethodDescription { get => _scanMethodDescription; set => _scanMethodDescription = value; }
    /// <summary>
    /// Plain flag; this class stores it but does not act on it.
    /// </summary>
    public bool ForceFullRescan { get => _forceFullRescan; set => _forceFullRescan = value; }
    public bool ScanOnIP { get => _scanOnIp; set => _scanOnIp = value; }
    /// <summary>
    /// DontPing stops asset scanner from pinging asset, not the IP Address trawler.
    /// </summary>
    public bool DontPing { get => _dontPing; set => _dontPing = value; }
    /// <summary>
    /// Starts at 4; no range check, so zero or negative values are stored as given.
    /// </summary>
    public int PingTimeoutSeconds { get => _pingTimeoutSeconds; set => _pingTimeoutSeconds = value; }
    public bool IPIgnoreWindows { get => _ipIgnoreWindows; set => _ipIgnoreWindows = value; }
    public bool IPIgnoreKnownWindows { get => _ipIgnoreKnownWindows; set => _ipIgnoreKnownWindows = value; }
    public bool NoSsh { get => _noSsh; set => _noSsh = value; }
    /// <summary>
    /// Starts at 22; no range check is applied to the port number.
    /// </summary>
    public int SshPort { get => _sshPort; set => _sshPort = value; }
    public bool SavePingedIP { get => _savePingedIp; set => _savePingedIp = value; }
    /// <summary>
    /// Starts at 5060; no range check is applied to the port number.
    /// </summary>
    public int SipPort { get => _sipPort; set => _sipPort = value; }
    /// <summary>
    /// Null by default, so callers must assign a map or check for null before use.
    /// </summary>
    public Dictionary<int, bool> Ports { get => _ports; set => _ports = value; }
    /// <summary>
    /// When scanning an OU, pass this on for reference
    /// </summary>
    public string ScanDestination { get => _scanDestination; set => _scanDestination = value; }

    public string Domain { get => _domain; set => _domain = value; }
    public string DomainAdsi { get => _domainAdsi; set => _domainAdsi = value; }
    /// <summary>
    /// this is just the location in ADSI where the machine resides.
    /// It does not currently determine the actual AD Site the machine is in.
    /// </summary>
    public string ADsite { get => _adSite; set => _adSite = value; }
    public string Bias { get => _bias; set => _bias = value; }
    public string UserName { get => _userName; set => _userName = value; }
    public string UserDomain { get => _userDomain; set => _userDomain = value; }
    public string NetbiosName { get => _netbiosName; set => _netbiosName = value; }
    public string NetbiosDomain { get => _netbiosDomain; set => _netbiosDomain = value; }
    /// <summary>
    /// Per section last scanned date and time.
    /// </summary>
    public Dictionary<int, LastScannedField> SectionLastScannedTimes { get => _sectionLastScannedTimes; set => _sectionLastScannedTimes = value; }
    /// <summary>
    /// A set of sections which got refreshed by the current scan.
    /// </summary>
    public HashSet<string> SectionsRefreshedThisScan => _sectionsRefreshedThisScan;
    /// <summary>
    /// Assigning a new dictionary replaces the case-insensitive one made at construction, so
    /// lookups then follow whatever comparer the new dictionary uses.
    /// </summary>
    public Dictionary<string, ScannedItemInterval> TblWaitTime { get => _tblWaitTime; set => _tblWaitTime = value; }
    public bool Is64Bit { get => _is64Bit; set => _is64Bit = value; }
    public DateTime LoggedOn { get => _loggedOn; set => _loggedOn = value; }
    public bool IsNotCurrentDomain { get => _isNotCurrentDomain; set => _isNotCurrentDomain = value; }
    public string OU { get => _ou; set => _ou = value; }
    public string OtherTypeDescription { get => _otherTypeDescription; set => _otherTypeDescription = value; }
    /// <summary>
    /// Reads true by default until a scan sets it.
    /// </summary>
    public bool PartOfDomain { get => _partOfDomain; set => _partOfDomain = value; }
    public string LoggedOnUserSID { get => _loggedOnUserSid; set => _loggedOnUserSid = value; }
    public string UserUpn { get => _userUpn; set => _userUpn = value; }
    /// <summary>
    /// Used to check if remote scanning is possible with wmi.
    /// Can be deprecated for scanning software, but keep it for potential usage in detailed info.
    /// </summary>
    public bool IsRPCUnavailable { get => _isRpcUnavailable; set => _isRpcUnavailable = value; }
    /// <summary>
    /// Starts as an empty list, but the setter accepts null, so readers should not assume a list is
    /// present.
    /// </summary>
    public List<string> FallBackTargets { get => _fallBackTargets; set => _fallBackTargets = value; }
    public int WindowsProductType { get => _windowsProductType; set => _windowsProductType = value; }
    public string WindowsServicePack { get => _windowsServicePack; set => _windowsServicePack = value; }
    public string FQDN { get => _fqdn; set => _fqdn = value; }
    public string OScode { get => _osCode; set => _osCode = value; }
    public WindowsVersion WindowsVersion { get => _windowsVersion; set => _windowsVersion = value; }

    public string OSVersion { get => _osVersion; set => _osVersion = value; }
    public string OSBuildNumber { get => _osBuildNumber; set => _osBuildNumber = value; }
    /// <summary>
    /// Relies on the enum's declared order, comparing members numerically against Vista; Unknown
    /// and Undefined are not excluded here.
    /// </summary>
    public bool IsVistaOrLater => WindowsVersion >= WindowsVersion.Vista;
    public bool IsPreWindowsVista
    {
      get
      {
        // The property is read once into a local, so all three comparisons test the same value.
        var windowsVersion = WindowsVersion;
        // Unknown and Undefined are excluded, so the result is true only for a known version below
        // Vista. When the version is not known, IsVistaOrLater and IsPreWindowsVista can both be
        // false at once.
        return windowsVersion < WindowsVersion.Vista
          && windowsVersion != WindowsVersion.Unknown
          && windowsVersion != WindowsVersion.Undefined;
      }
    }
    /// <summary>
    /// Exact match on Win2000 only, separate from the range checks above.
    /// </summary>
    public bool IsWin2000 => WindowsVersion == WindowsVersion.Win2000;

    /// <summary>
    /// the mac address used to connect to the fileserver
    /// </summary>
    public IMacAddressCollection MacAddresses { get => _macAddresses; set => _macAddresses = value; }
    /// <summary>
    /// Used to provide an extra check on netstat results to get MAC's of devices one hop away (and maybe more if someone would use switches recursively)
    /// </summary>
    public ISet<string> SviMacAddresses { get => _sviMacAddresses; set => _sviMacAddresses = value; }
    /// <summary>
    /// Services discovered via Bonjour.
    /// </summary>
    public List<BonjourService> DnsSdServices { get => _dnsSdServices; set => _dnsSdServices = value; }
    /// <summary>
    /// UPNP information.
    /// </summary>
    public IUpnp UpnpInfo { get => _upnpInfo; set => _upnpInfo = value; }
    /// <summary>
    /// SNMP information.
    /// </summary>
    public ISnmp SnmpInfo { get => _snmpInfo; set => _snmpInfo = value; }
    public string Programfiles { get => _programFiles; set => _programFiles = value; }
    public string ProgramfilesX86 { get => _programFilesX86; set => _programFilesX86 = value; }
    public string SystemDrive { get => _systemDrive; set => _systemDrive = value; }
    public string SystemRoot { get => _systemRoot; set => _systemRoot = value; }
    public string ProgramData { get => _programData; set => _programData = value; }
    public string Windir { get => _windir; set => _windir = value; }
    public string AllUsersProfile { get => _allUsersProfile; set => _allUsersProfile = value; }
    /// <summary>
    /// Plain flag; scanning code reads it, and this class never sets it itself.
    /// </summary>
    public bool StopScanning { get => _stopScanning; set => _stopScanning = value; }
    public string Login { get => _login; set => _login = value; }
    /// <summary>
    /// Holds whatever SecureString reference it is given; this class neither copies nor disposes
    /// it.
    /// </summary>
    public System.Security.SecureString Password { get => _password; set => _password = value; }

    /// <summary>
    /// No setter, so callers change the key ring's contents and never replace the ring.
    /// </summary>
    public KeyRing Credentials => _credentials;

    /// <summary>
    /// Starts empty; the setter can replace the list, including with null.
    /// </summary>
    public List<ICredential> CredentialsTried { get => _credentialsTried; set => _credentialsTried = value; }
    /// <summary>
    /// Starts empty; the setter can replace the list, including with null.
    /// </summary>
    public List<ICredential> CredentialsUsed { get => _credentialsUsed; set => _credentialsUsed = value; }
    public bool ScanSuccessful { get => _scanSuccessful; set => _scanSuccessful = value; }
    /// <summary>
    /// Readonly instance made at construction, so debug details gathered during a scan are kept on
    /// this object.
    /// </summary>
    public ExtraDebugInfo DebugInfo => _debugInfo;
    /// <summary>
    /// PortScanner can be IpPortScanner or UdpPortScanner depending on implementation.
    /// </summary>
    public IPortScanner PortScanner { get => _portScanner; set => _portScanner = value; }
    public bool FTP { get => _ftp; set => _ftp = value; }
    public string FtpHeader { get => _ftpHeader; set => _ftpHeader = value; }
    public bool HTTP { get => _http; set => _http = value; }
    public bool HTTPS { get => _https; set => _https = value; }
    /// <summary>
    /// Non-generic ArrayList, so items are not type-checked when added and need casting when read.
    /// </summary>
    public ArrayList HardDisks { get => _hardDisks; set => _hardDisks = value; }
    public List<HttpInfo> HttpData { get => _httpData; set => _httpData = value; }
    public string HttpsServer { get => _httpsServer; set => _httpsServer = value; }
    public string HttpServer { get => _httpServer; set => _httpServer = value; }
    public string HttpTitle { get => _httpTitle; set => _httpTitle = value; }
    /// <summary>
    /// Readonly list without a setter, so callers add issuers to it instead of replacing it.
    /// </summary>
    public List<string> HttpsCertificateIssuers => _httpsCertificateIssuers;
    /// <summary>
    /// Readonly list without a setter, so callers add header values to it instead of replacing it.
    /// </summary>
    public List<string> HttpHeaderWwwAuthenticate => _httpHeaderWwwAuthenticate;
    public bool JetDirect { get => _jetDirect; set => _jetDirect = value; }
    public string Location { get => _location; set => _location = value; }
    /// <summary>
    /// Starts with a fresh Printer instance, so it is never null unless a caller assigns null.
    /// </summary>
    public Printer MyPrinterInfo { get => _myPrinterInfo; set => _myPrinterInfo = value; }
    public bool SIP { get => _sip; set => _sip = value; }
    public bool SMTP { get => _smtp; set => _smtp = value; }
    public string SMTPHeader { get => _smtpHeader; set => _smtpHeader = value; }
    public bool SNMP { get => _snmp; set => _snmp = value; }
    public bool SSH { get => _ssh; set => _ssh = value; }
    public bool IsPrinter { get => _isPrinter; set => _isPrinter = value; }
    public bool IsCisco { get => _isCisco; set => _isCisco = value; }
    public string CiscoName { get => _ciscoName; set => _ciscoName = value; }
    public bool IsNetwork { get => _isNetwork; set => _isNetwork = value; }
    public bool IsWindowsSnmp { get => _isWindowsSnmp; set => _isWindowsSnmp = value; }
    public string ObjectID { get => _objectId; set => _objectId = value; }
    /// <summary>
    /// The three port flags are stored independently; nothing here derives them from Ports.
    /// </summary>
    public bool Port139Open { get => _port139Open; set => _port139Open = value; }
    public bool Port135Open { get => _port135Open; set => _port135Open = value; }
    public bool Port445Open { get => _port445Open; set => _port445Open = value; }
    public string VersionMajor { get => _versionMajor; set => _versionMajor = value; }
    public string VersionMinor { get => _versionMinor; set => _versionMinor = value; }
    public bool IsApache { get => _isApache; set => _isApache = value; }
    public string DNSName { get => _dnsName; set => _dnsName = value; }
    public string SSHServer { get => _sshServer; set => _sshServer = value; }
    /// <summary>
    /// Zero until a ping result is stored.
    /// </summary>
    public int PingTTL { get => _pingTtl; set => _pingTtl = value; }
    /// <summary>
    /// Plain flag that callers set so a DNS name lookup is not repeated for this asset.
    /// </summary>
    public bool AlreadyCheckedDnsName { get => _alreadyCheckedDnsName; set => _alreadyCheckedDnsName = value; }
    public string HardwareVersion { get => _hardwareVersion; set => _hardwareVersion = value; }
    public string SoftwareVersion { get => _softwareVersion; set => _softwareVersion = value; }
    public string FirmwareVersion { get => _firmwareVersion; set => _firmwareVersion = value; }
    public string DeviceVersion { get => _deviceVersion; set => _deviceVersion = value; }
    public string Hostname { get => _hostname; set => _hostname = value; }
    public bool LoginSucceeded { get => _loginSucceeded; set => _loginSucceeded = value; }
    public bool IsSolaris { get => _isSolaris; set => _isSolaris = value; }
    public bool IsAix { get => _isAix; set => _isAix = value; }
    public bool SameSubnet { get => _sameSubnet; set => _sameSubnet = value; }
    /// <summary>
    /// Stored as a plain int; this class gives no meaning to particular values.
    /// </summary>
    public int RebootShutdownAfterScan { get => _rebootShutdownAfterScan; set => _rebootShutdownAfterScan = value; }
    /// <summary>
    /// Starts at 15 and is stored without range checks.
    /// </summary>
    public int ShutdownTime { get => _shutdownTime; set => _shutdownTime = value; }
    public string ShutdownMsg { get => _shutdownMsg; set => _shutdownMsg = value; }
    /// <summary>
    /// Null until an SNMP scan assigns a list.
    /// </summary>
    public List<InterfaceInfo> SnmpInterfaceInfo { get => _snmpInterfaceInfo; set => _snmpInterfaceInfo = value; }
    public List<ArpTableEntry> SnmpArpTable { get => _snmpArpTable; set => _snmpArpTable = value; }
    public List<CiscoAccessPoint> CiscoAccessPoints { get => _ciscoAccessPoints; set => _ciscoAccessPoints = value; }
    public List<CiscoWirelessClient> CiscoWirelessClients { get => _ciscoWirelessClients; set => _ciscoWirelessClients = value; }
    public bool IpForwarding { get => _ipForwarding; set => _ipForwarding = value; }
    public VCenter VCenter { get => _vCenter; set => _vCenter = value; }
    public Esxi Esxi { get => _esxi; set => _esxi = value; }
    public MacScanResult MacScanResult { get => _macScanResult; set => _macScanResult = value; }
    public LinuxScanResult LinuxScanResult { get => _linuxScanResult; set => _linuxScanResult = value; }
    /// <summary>
    /// Kept alongside LinuxScanResult; both can be set at the same time.
    /// </summary>
    public DeprecatedLinuxScanResult DeprecatedLinuxScanResult { get => _deprecatedLinuxScanResult; set => _deprecatedLinuxScanResult = value; }
    public string Sudo { get => _sudo; set => _sudo = value; }
    public bool DmidecodeNotInstalled { get => _dmidecodeNotInstalled; set => _dmidecodeNotInstalled = value; }
    /// <summary>
    /// Starts empty; the setter can replace the list, including with null.
    /// </summary>
    public List<AssetError> AssetErrors { get => _assetErrors; set => _assetErrors = value; }
    /// <summary>
    /// Readonly list without a setter; relations are added to this one instance.
    /// </summary>
    public List<Relation> Relations => _relations;
    public bool IsAzureAdJoined { get => _isAzureAdJoined; set => _isAzureAdJoined = value; }
    public bool FallBack { get => _fallBack; set => _fallBack = value; }
    /// <summary>
    /// Starts as an empty list and can be replaced through the setter.
    /// </summary>
    public List<string> oidDataList { get => _oidDataList; set => _oidDataList = value; }
    public PerformanceMetrics PerformanceMetrics { get => _performanceMetrics; set => _performanceMetrics = value; }
    /// <summary>
    /// Starts with an empty AssetWmiInfo instance and can be replaced through the setter.
    /// </summary>
    public AssetWmiInfo WmiInfo { get => _wmiInfo; set => _wmiInfo = value; }
    /// <summary>
    /// Is Windows 10 and not Windows 2019
    /// </summary>
    public bool IsWindows10OrLater { get => _isWindows10OrLater; set => _isWindows10OrLater = value; }
    /// <summary>
    /// Plain flag that callers set so the MAC address lookup is not repeated for this asset.
    /// </summary>
    public bool AlreadyCheckedMacAddresses { get => _alreadyCheckedMacAddresses; set => _alreadyCheckedMacAddresses = value; }
    public bool IsDnsTargetMismatch { get => _isDnsTargetMismatch; set => _isDnsTargetMismatch = value; }
    public List<AixVitalProductData> AixVitalProductDatas { get => _aixVitalProductDatas; set => _aixVitalProductDatas = value; }
    /// <summary>
    /// Builds a fresh string on every read from the current field values, so it reflects changes
    /// made during the scan.
    /// </summary>
    public string LoggingDescription
    {
      get
      {
        // Each piece below is appended only when present, so absent values leave no empty
        // placeholder.
        var sb = new StringBuilder();
        // Null, empty and whitespace-only names are all skipped. Each appended value sits between
        // its own o.bx result and o.bx(1714528116), and that closing value is shared by every
        // entry.
        if (!string.IsNullOrWhiteSpace(AssetName))
          sb.Append(o.bx(1714528131) + AssetName + o.bx(1714528116));
        if (!string.IsNullOrWhiteSpace(AssetUnique))
          sb.Append(o.bx(1714528108) + AssetUnique + o.bx(1714528116));
        if (!string.IsNullOrWhiteSpace(AssetID))
          sb.Append(o.bx(1714550051) + AssetID + o.bx(1714528116));
        // Only the IPv4 address is included; IpAddressV6 never appears in this text.
        if (!string.IsNullOrWhiteSpace(IpAddress))
          sb.Append(o.bx(1714528066) + IpAddress + o.bx(1714528116));
        // Mac comes from the first entry of MacAddresses, or an empty string when MacAddresses is
        // null, so it is skipped when no addresses were collected.
        if (!string.IsNullOrWhiteSpace(Mac))
          sb.Append(o.bx(1714550034) + Mac + o.bx(1714528116));
        // The method name is appended when ScanMethod is set, or when the description does not
        // match o.bx(1714550029) ignoring case. So even an Undefined method is written out unless
        // the description matches that value.
        if (ScanMethod != ScanMethod.Undefined || !string.Equals(ScanMethodDescription, o.bx(1714550029), StringComparison.InvariantCultureIgnoreCase))
          sb.Append(o.bx(1714550014) + GetScanMethod() + o.bx(1714528116));
        // The description is written as its own entry, separately from the method name, so both
        // can appear together.
        if (!string.IsNullOrWhiteSpace(ScanMethodDescription))
          sb.Append(o.bx(1714549984) + ScanMethodDescription + o.bx(1714528116));

        // Returns an empty string when none of the checks above found anything to append.
        return sb.ToString();
      }
    }
  }

}
