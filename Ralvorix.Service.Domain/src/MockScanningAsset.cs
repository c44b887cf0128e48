/*
 * Holds the state of one scanned asset as a flat record behind IScanningAsset and
 * IHasLoggingDescription. Code holding the instance can read and fill it in any order. Nearly
 * every member is a plain property over a private field, and values, including null and
 * out-of-range numbers, are stored as given. Only three collections are created up front: the SVI
 * MAC set, the HTTP data list and the refreshed-sections set. Every other reference member stays
 * null until assigned. The asset type is the one piece of logic: the AssetType setter,
 * SetProvisionalAssetType and ResetAssetType together drive the AssetTypeDetermined flag.
 */
using System.Collections;
using System.Collections.Generic;
using System.Management;
using System.Security;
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
using Ralvorix.Service.Utilities.IpScanning;
using Ralvorix.Service.Utilities.MacAddresses;

namespace Ralvorix.Service.Domain
{
    /// <summary>
    /// Shared state is only these fields, with no locking, so any code holding the same instance
    /// sees the values the others stored last.
    /// </summary>
    public class MockScanningAsset : IScanningAsset, IHasLoggingDescription
    {
        /// <summary>
        /// Assigns nothing. Fields keep their language defaults: false for flags, 0 for numbers,
        /// null for strings and most collections, the zero value of AssetTypes for assetType, and
        /// DateTime.MinValue for LoggedOn.
        /// </summary>
        public MockScanningAsset() { }

        #region loggin

        /// <summary>
        /// Uses OrdinalIgnoreCase, so "AA-BB-CC-DD-EE-FF" and "aa-bb-cc-dd-ee-ff" are one entry and
        /// the second Add returns false. This case rule lasts only while this instance is in place,
        /// because the SviMacAddresses setter accepts any set along with its own comparer.
        /// </summary>
        private ISet<string> sviMacAddresses = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Created empty so HttpData can be appended to at once without a null check. This holds
        /// unless a caller later assigns null through the setter.
        /// </summary>
        private List<HttpInfo> httpData = new List<HttpInfo>();

        private string loggingDescription;
        /// <summary>
        /// Nothing here builds this text from the name or address fields, so it stays null until a
        /// caller assigns it.
        /// </summary>
        public string LoggingDescription { get { return loggingDescription; } set { loggingDescription = value; } }

        private string assetUnique;
        public string AssetUnique { get { return assetUnique; } set { assetUnique = value; } }

        private bool firstScan;
        public bool FirstScan { get { return firstScan; } set { firstScan = value; } }

        private string assetId;
        /// <summary>
        /// Kept apart from AssetIdNumeric, and setting one never updates the other. For example,
        /// storing "42" here leaves AssetIdNumeric at 0 unless it is set as well.
        /// </summary>
        public string AssetID { get { return assetId; } set { assetId = value; } }

        private int assetIdNumeric;
        public int AssetIdNumeric { get { return assetIdNumeric; } set { assetIdNumeric = value; } }


        #endregion
        #region Basic Scan Information

        private AssetTypes assetType;
        /// <summary>
        /// Assigning through this property is the only path that turns AssetTypeDetermined true.
        /// Assigning the same value again still marks the type as determined.
        /// </summary>
        public AssetTypes AssetType
        { 
            get
            {
                return this.assetType;
            }
            set
            {
                this.assetType = value;
                // Marks even AssetTypes.Unknown as determined when it is assigned here.
                // ResetAssetType stores Unknown but leaves the flag false.
                this.SetAssetTypeIsDetermined(true);
            }
        }

        private bool assetTypeDetermined;
        /// <summary>
        /// Has no setter. It changes only through the AssetType setter, which sets it true, and
        /// through SetProvisionalAssetType or ResetAssetType, which set it false.
        /// </summary>
        public bool AssetTypeDetermined { get => assetTypeDetermined; }

        /// <summary>
        /// The single place that writes the flag, shared by all three asset-type paths.
        /// </summary>
        private void SetAssetTypeIsDetermined(bool assetTypeDetermined)
        {
            this.assetTypeDetermined = assetTypeDetermined;
        }

        /// <summary>
        /// Sets the AssetType but neither permanently sets it nor overrides a prior permanent assignment.
        /// </summary>
        public void SetProvisionalAssetType(AssetTypes assetType)
        {
            // Writes the field directly rather than through AssetType, so this path never raises
            // the determined flag.
            this.assetType = assetType;
            this.SetAssetTypeIsDetermined(false);
        }
        /// <summary>
        /// Clears up an assetType assignment done in <see cref="SetProvisionalAssetType(AssetTypes)"/>.
        /// </summary>
        public void ResetAssetType()
        {
            // Unknown with a false flag lets later code tell a cleared type from Unknown assigned
            // through the setter, which reads as determined.
            this.assetType = AssetTypes.Unknown;
            this.SetAssetTypeIsDetermined(false);
        }
        /// <summary>
        /// Nullable, so null means no host type has been recorded. Unlike AssetType, it has no
        /// determined flag.
        /// </summary>
        public HostType? HostType { get; set; }
        public ScannedBy ScannedBy { get; set; }
        public AssetCreatedBy CreatedBy { get; set; }

        private string ipAddress;
        /// <summary>
        /// Independent of OldIpAddress and IpAddressV6, and changing it updates neither of them.
        /// </summary>
        public string IpAddress { get { return ipAddress; } set { ipAddress = value; } }

        public string GetScanMethod()
        {
            throw new System.NotImplementedException();
        }

        private string scanMethodDescription;
        public string ScanMethodDescription { get { return scanMethodDescription; } set { scanMethodDescription = value; } }

        private bool forceFullRescan;
        public bool ForceFullRescan { get { return forceFullRescan; } set { forceFullRescan = value; } }

        private bool scanOnIP;
        public bool ScanOnIP { get { return scanOnIP; } set { scanOnIP = value; } }

        private bool dontPing;
        public bool DontPing { get { return dontPing; } set { dontPing = value; } }

        private int pingTimeoutSeconds;
        /// <summary>
        /// Starts at 0 and is stored unchecked, so zero or negative values pass straight through to
        /// whatever reads it.
        /// </summary>
        public int PingTimeoutSeconds { get { return pingTimeoutSeconds; } set { pingTimeoutSeconds = value; } }

        private bool ipIgnoreWindows;
        public bool IPIgnoreWindows { get { return ipIgnoreWindows; } set { ipIgnoreWindows = value; } }

        private bool ipIgnoreKnownWindows;
        public bool IPIgnoreKnownWindows { get { return ipIgnoreKnownWindows; } set { ipIgnoreKnownWindows = value; } }

        private bool noSsh;
        public bool NoSsh { get { return noSsh; } set { noSsh = value; } }

        private int sshPort;
        /// <summary>
        /// Starts at 0 rather than any well-known port, so a usable value must be supplied by the
        /// code that fills the asset. The same holds for SipPort.
        /// </summary>
        public int SshPort { get { return sshPort; } set { sshPort = value; } }

        private bool savePingedIP;
        public bool SavePingedIP { get { return savePingedIP; } set { savePingedIP = value; } }

        private int sipPort;
        public int SipPort { get { return sipPort; } set { sipPort = value; } }

        private Dictionary<int, bool> ports;
        /// <summary>
        /// Null until assigned. Each int key holds one bool, so Add with an existing port throws,
        /// while the indexer overwrites the earlier value.
        /// </summary>
        public Dictionary<int, bool> Ports { get { return ports; } set { ports = value; } }

        private VCenter vCenter;
        public VCenter VCenter { get { return vCenter; } set { vCenter = value; } }

        private Esxi esxi;
        public Esxi Esxi { get { return esxi; } set { esxi = value; } }

        private MacScanResult macScanResult;
        public MacScanResult MacScanResult { get { return macScanResult; } set { macScanResult = value; } }

        private string description;
        public string Description { get { return description; } set { description = value; } }

        private string assetName;
        public string AssetName { get { return assetName; } set { assetName = value; } }

        private bool isAssetNameDerivedFromDns;
        /// <summary>
        /// Set separately from AssetName. Replacing AssetName does not clear this flag, so it can
        /// still describe an earlier name.
        /// </summary>
        public bool IsAssetNameDerivedFromDns { get { return isAssetNameDerivedFromDns; } set { isAssetNameDerivedFromDns = value; } }

        private string model;
        public string Model { get { return model; } set { model = value; } }

        private string deviceReportedModel;
        /// <summary>
        /// Kept apart from Model, and neither value is copied into the other.
        /// </summary>
        public string DeviceReportedModel { get { return deviceReportedModel; } set { deviceReportedModel = value; } }

        private string serialNumber;
        public string SerialNumber
        { 
            get { return serialNumber; } 
            set { serialNumber = value; } 
        }

        private long uptime;
        public long Uptime { get { return uptime; } set { uptime = value; } }

        #endregion

        /// <summary>
        /// The eight ManagementBaseObject properties, the registry class, the three scopes and the
        /// connection options are stored as references only. This class never creates, connects or
        /// disposes them, so their lifetime belongs to whoever assigns them.
        /// </summary>
        private ManagementBaseObject mboParamsBIN;
        public ManagementBaseObject MboParamsBIN { get { return mboParamsBIN; } set { mboParamsBIN = value; } }

        private ManagementBaseObject mboParamsDword;
        public ManagementBaseObject MboParamsDword { get { return mboParamsDword; } set { mboParamsDword = value; } }

        private ManagementBaseObject mboParamsQword;
        public ManagementBaseObject MboParamsQword { get { return mboParamsQword; } set { mboParamsQword = value; } }

        private ManagementBaseObject mboParamsEnumKey;
        public ManagementBaseObject MboParamsEnumKey { get { return mboParamsEnumKey; } set { mboParamsEnumKey = value; } }

        private ManagementBaseObject mboParamsEnumValues;
        public ManagementBaseObject MboParamsEnumValues { get { return mboParamsEnumValues; } set { mboParamsEnumValues = value; } }

        private ManagementBaseObject mboParamsExpanded;
        public ManagementBaseObject MboParamsExpanded { get { return mboParamsExpanded; } set { mboParamsExpanded = value; } }

        private ManagementBaseObject mboParamsMulti;
        public ManagementBaseObject MboParamsMulti { get { return mboParamsMulti; } set { mboParamsMulti = value; } }

        private ManagementBaseObject mboParamsString;
        public ManagementBaseObject MboParamsString { get { return mboParamsString; } set { mboParamsString = value; } }

        private ManagementClass objregistry;
        public ManagementClass Objregistry { get { return objregistry; } set { objregistry = value; } }

        private ManagementScope omsRegistry;
        /// <summary>
        /// Held separately from OmsWMI and OmsVirtualization. None of the three is derived from
        /// Options by this class.
        /// </summary>
        public ManagementScope OmsRegistry { get { return omsRegistry; } set { omsRegistry = value; } }

        private ManagementScope omsWMI;
        public ManagementScope OmsWMI { get { return omsWMI; } set { omsWMI = value; } }

        private ManagementScope omsVirtualization;
        public ManagementScope OmsVirtualization { get { return omsVirtualization; } set { omsVirtualization = value; } }

        private ConnectionOptions options;
        public ConnectionOptions Options { get { return options; } set { options = value; } }

        private IMacAddressCollection macAddresses;
        /// <summary>
        /// Null until assigned, and not kept in sync with Mac or SviMacAddresses.
        /// </summary>
        public IMacAddressCollection MacAddresses { get { return macAddresses; } set { macAddresses = value; } }

        /// <summary>
        /// A hashmap containing Switch Virtual Interface MAC addresses. <br></br>
        /// Items are kept unique.
        /// </summary>
        public ISet<string> SviMacAddresses { get { return sviMacAddresses; } set { sviMacAddresses = value; } }

        private List<BonjourService> dnsMacServices;
        /// <summary>
        /// Exposed as DnsSdServices while backed by dnsMacServices. It is null until assigned.
        /// </summary>
        public List<BonjourService> DnsSdServices { get { return dnsMacServices; } set { dnsMacServices = value; } }

        private IUpnp upnpInfo;
        public IUpnp UpnpInfo { get { return upnpInfo; } set { upnpInfo = value; } }

        private ISnmp snmpInfo;
        public ISnmp SnmpInfo { get { return snmpInfo; } set { snmpInfo = value; } }

        private List<AssetError> assetErrors;
        /// <summary>
        /// Null until assigned, so calling Add before a list is stored throws
        /// NullReferenceException. Relations behaves the same way.
        /// </summary>
        public List<AssetError> AssetErrors { get { return assetErrors; } set { assetErrors = value; } }

        private List<Relation> relations;
        public List<Relation> Relations { get { return relations; } set { relations = value; } }

        private LinuxScanResult linuxScanResult;
        /// <summary>
        /// LinuxScanResult and DeprecatedLinuxScanResult are independent slots, and filling one
        /// leaves the other untouched.
        /// </summary>
        public LinuxScanResult LinuxScanResult { get { return linuxScanResult; } set { linuxScanResult = value; } }

        private DeprecatedLinuxScanResult deprecatedLinuxScanResult;
        public DeprecatedLinuxScanResult DeprecatedLinuxScanResult { get { return deprecatedLinuxScanResult; } set { deprecatedLinuxScanResult = value; } }

        private string sudo;
        public string Sudo { get { return sudo; } set { sudo = value; } }

        private bool dmidecodeNotInstalled;
        public bool DmidecodeNotInstalled { get { return dmidecodeNotInstalled; } set { dmidecodeNotInstalled = value; } }

        private string manufacturer;
        public string Manufacturer { get { return manufacturer; } set { manufacturer = value; } }

        private string mac;
        /// <summary>
        /// A single string held apart from MacAddresses and SviMacAddresses. None of the three is
        /// synchronized with the others.
        /// </summary>
        public string Mac { get { return mac; } set { mac = value; } }

        private string systemSKU;
        public string SystemSKU { get { return systemSKU; } set { systemSKU = value; } }

        private bool sameSubnet;
        public bool SameSubnet { get { return sameSubnet; } set { sameSubnet = value; } }

        private int rebootShutdownAfterScan;
        /// <summary>
        /// Stored as a raw int with no range check. ShutdownTime below is handled the same way.
        /// </summary>
        public int RebootShutdownAfterScan { get { return rebootShutdownAfterScan; } set { rebootShutdownAfterScan = value; } }

        private int shutdownTime;
        public int ShutdownTime { get { return shutdownTime; } set { shutdownTime = value; } }

        private string shutdownMsg;
        public string ShutdownMsg { get { return shutdownMsg; } set { shutdownMsg = value; } }

        private List<InterfaceInfo> snmpInterfaceInfo;
        /// <summary>
        /// This list and the ARP, access-point and wireless-client lists below all start null and
        /// need a caller-created instance before use.
        /// </summary>
        public List<InterfaceInfo> SnmpInterfaceInfo { get { return snmpInterfaceInfo; } set { snmpInterfaceInfo = value; } }

        private List<ArpTableEntry> snmpArpTable;
        public List<ArpTableEntry> SnmpArpTable { get { return snmpArpTable; } set { snmpArpTable = value; } }

        private List<CiscoAccessPoint> ciscoAccessPoints;
        public List<CiscoAccessPoint> CiscoAccessPoints { get { return ciscoAccessPoints; } set { ciscoAccessPoints = value; } }

        private List<CiscoWirelessClient> ciscoWirelessClients;
        public List<CiscoWirelessClient> CiscoWirelessClients { get { return ciscoWirelessClients; } set { ciscoWirelessClients = value; } }

        private bool ipForwarding;
        public bool IpForwarding { get { return ipForwarding; } set { ipForwarding = value; } }

        private bool fallBack;
        public bool FallBack { get { return fallBack; } set { fallBack = value; } }

        /// <summary>
        /// Exposed under the lower-case name oidDataList and null until assigned. Entries are
        /// stored exactly as the caller formats them.
        /// </summary>
        private List<string> oidData;
        /// <summary>
        /// Returns a list of oid data that has been scanned with snmp previously as string. <br/>
        /// Format: oid_Hex#oid_Data"/>#oid_Hex#oid_Data#...
        /// </summary>
        public List<string> oidDataList { get { return oidData; } set { oidData = value; } }

        private bool loginSucceeded;
        /// <summary>
        /// Separate from ScanSuccessful, and setting either one leaves the other unchanged.
        /// </summary>
        public bool LoginSucceeded { get { return loginSucceeded; } set { loginSucceeded = value; } }

        private bool isSolaris;
        public bool IsSolaris { get { return isSolaris; } set { isSolaris = value; } }

        private bool isAix;
        /// <summary>
        /// IsSolaris and IsAix are independent flags. Nothing here prevents both from being true.
        /// </summary>
        public bool IsAix { get { return isAix; } set { isAix = value; } }

        private string hostname;
        public string Hostname { get { return hostname; } set { hostname = value; } }

        private string lsAgentVersion;
        /// <summary>
        /// The combined, relay and direct LsAgent version and time pairs are stored independently.
        /// Setting the direct or relay pair leaves LastLsAgent null until it is assigned itself.
        /// </summary>
        public string LsAgentVersion { get { return lsAgentVersion; } set { lsAgentVersion = value; } }

        private System.DateTime? lastLsAgent;
        public System.DateTime? LastLsAgent { get { return lastLsAgent; } set { lastLsAgent = value; } }

        private string lsAgentVersionThroughRelay;
        public string LsAgentVersionThroughRelay { get { return lsAgentVersionThroughRelay; } set { lsAgentVersionThroughRelay = value; } }

        private System.DateTime? lastLsAgentThroughRelay;
        public System.DateTime? LastLsAgentThroughRelay { get { return lastLsAgentThroughRelay; } set { lastLsAgentThroughRelay = value; } }

        private string lsAgentVersionDirect;
        public string LsAgentVersionDirect { get { return lsAgentVersionDirect; } set { lsAgentVersionDirect = value; } }

        private System.DateTime? lastLsAgentDirect;
        public System.DateTime? LastLsAgentDirect { get { return lastLsAgentDirect; } set { lastLsAgentDirect = value; } }

        private LsAgentScanSource lsAgentScanSource;
        public LsAgentScanSource LsAgentScanSource { get { return lsAgentScanSource; } set { lsAgentScanSource = value; } }

        private string ipAddressV6;
        public string IpAddressV6 { get { return ipAddressV6; } set { ipAddressV6 = value; } }

        private string oldIpAddress;
        /// <summary>
        /// Not written when IpAddress changes, so it holds only what a caller explicitly stores.
        /// </summary>
        public string OldIpAddress { get { return oldIpAddress; } set { oldIpAddress = value; } }

        private ScanMethod scanMethod;
        /// <summary>
        /// Stored separately from ScanMethodDescription, and setting the enum does not update that
        /// text.
        /// </summary>
        public ScanMethod ScanMethod { get { return scanMethod; } set { scanMethod = value; } }

        private string oScode;
        public string OScode { get { return oScode; } set { oScode = value; } }

        private string osVersion;
        public string OSVersion { get { return osVersion; } set { osVersion = value; } }

        private string osBuildNumber;
        public string OSBuildNumber { get { return osBuildNumber; } set { osBuildNumber = value; } }

        private bool isVistaOrLater;
        /// <summary>
        /// IsVistaOrLater and IsPreWindowsVista are separate fields and both start false. Nothing
        /// here keeps them complementary or ties them to IsWin2000, IsWindows10OrLater or
        /// WindowsVersion.
        /// </summary>
        public bool IsVistaOrLater { get { return isVistaOrLater; } set { isVistaOrLater = value; } }

        private bool isPreWindowsVista;
        public bool IsPreWindowsVista { get { return isPreWindowsVista; } set { isPreWindowsVista = value; } }

        private bool isWin2000;
        public bool IsWin2000 { get { return isWin2000; } set { isWin2000 = value; } }

        private string scanDestination;
        public string ScanDestination { get { return scanDestination; } set { scanDestination = value; } }

        private string domain;
        public string Domain { get { return domain; } set { domain = value; } }

        private string programfiles;
        /// <summary>
        /// These path strings are stored verbatim, with no joining, trimming or
        /// environment-variable expansion.
        /// </summary>
        public string Programfiles { get { return programfiles; } set { programfiles = value; } }

        private string programfilesX86;
        public string ProgramfilesX86 { get { return programfilesX86; } set { programfilesX86 = value; } }

        private string systemDrive;
        public string SystemDrive { get { return systemDrive; } set { systemDrive = value; } }

        private string systemRoot;
        public string SystemRoot { get { return systemRoot; } set { systemRoot = value; } }

        private string programData;
        public string ProgramData { get { return programData; } set { programData = value; } }

        private string windir;
        public string Windir { get { return windir; } set { windir = value; } }

        private string allUsersProfile;
        public string AllUsersProfile { get { return allUsersProfile; } set { allUsersProfile = value; } }

        private bool stopScanning;
        /// <summary>
        /// A plain flag that raises no event when set. Code that depends on it has to read it again
        /// to notice a change.
        /// </summary>
        public bool StopScanning { get { return stopScanning; } set { stopScanning = value; } }

        private PerformanceMetrics performanceMetrics;
        public PerformanceMetrics PerformanceMetrics { get { return performanceMetrics; } set { performanceMetrics = value; } }

        private string login;
        public string Login { get { return login; } set { login = value; } }

        /// <summary>
        /// Utility.Library.Utilities.Cypher.UnSecureString(Password) to get the value
        /// </summary>
        private SecureString password;
        /// <summary>
        /// Returns the same SecureString instance that was stored. Disposing it through any
        /// reference therefore affects the asset too.
        /// </summary>
        public SecureString Password { get { return password; } set { password = value; } }

        private KeyRing credentials;
        public KeyRing Credentials { get { return credentials; } set { credentials = value; } }

        private List<ICredential> credentialsTried;
        /// <summary>
        /// CredentialsTried and CredentialsUsed are separate lists, both null until assigned.
        /// Nothing here moves an entry from one to the other.
        /// </summary>
        public List<ICredential> CredentialsTried { get { return credentialsTried; } set { credentialsTried = value; } }

        private List<ICredential> credentialsUsed;
        public List<ICredential> CredentialsUsed { get { return credentialsUsed; } set { credentialsUsed = value; } }

        private bool scanSuccessful;
        public bool ScanSuccessful { get { return scanSuccessful; } set { scanSuccessful = value; } }

        private ExtraDebugInfo debugInfo;
        public ExtraDebugInfo DebugInfo { get { return debugInfo; } set { debugInfo = value; } }

        private IPortScanner portScanner;
        /// <summary>
        /// Null until assigned. This class never calls the scanner; it only holds the reference.
        /// </summary>
        public IPortScanner PortScanner { get { return portScanner; } set { portScanner = value; } }

        private bool ftp;
        public bool FTP { get { return ftp; } set { ftp = value; } }

        private string ftpHeader;
        public string FtpHeader { get { return ftpHeader; } set { ftpHeader = value; } }

        private bool http;
        public bool HTTP { get { return http; } set { http = value; } }

        private bool https;
        public bool HTTPS { get { return https; } set { https = value; } }

        private ArrayList hardDisks;
        /// <summary>
        /// A non-generic ArrayList, so entries come back typed as object and need casting. It is
        /// null until assigned.
        /// </summary>
        public ArrayList HardDisks { get { return hardDisks; } set { hardDisks = value; } }

        private string httpsServer;
        public string HttpsServer { get { return httpsServer; } set { httpsServer = value; } }

        private string httpServer;
        public string HttpServer { get { return httpServer; } set { httpServer = value; } }

        private string httpTitle;
        public string HttpTitle { get { return httpTitle; } set { httpTitle = value; } }

        /// <summary>
        /// One of the few lists that is non-null from construction, because httpData starts empty.
        /// It can still become null if a caller assigns null.
        /// </summary>
        public List<HttpInfo> HttpData { get => httpData; set => httpData = value; }

        private bool jetDirect;
        /// <summary>
        /// This flag and the FTP, HTTP, SIP, SMTP, SNMP and SSH flags are plain booleans with no
        /// link to Ports or to their header strings.
        /// </summary>
        public bool JetDirect { get { return jetDirect; } set { jetDirect = value; } }

        private string location;
        public string Location { get { return location; } set { location = value; } }

        private Printer myPrinterInfo;
        public Printer MyPrinterInfo { get { return myPrinterInfo; } set { myPrinterInfo = value; } }

        private bool sip;
        public bool SIP { get { return sip; } set { sip = value; } }

        private bool smtp;
        public bool SMTP { get { return smtp; } set { smtp = value; } }

        private string smtpHeader;
        public string SMTPHeader { get { return smtpHeader; } set { smtpHeader = value; } }

        private bool snmp;
        public bool SNMP { get { return snmp; } set { snmp = value; } }

        private bool ssh;
        public bool SSH { get { return ssh; } set { ssh = value; } }

        private bool isPrinter;
        public bool IsPrinter { get { return isPrinter; } set { isPrinter = value; } }

        private bool isCisco;
        public bool IsCisco { get { return isCisco; } set { isCisco = value; } }

        private string ciscoName;
        public string CiscoName { get { return ciscoName; } set { ciscoName = value; } }

        private bool isNetwork;
        public bool IsNetwork { get { return isNetwork; } set { isNetwork = value; } }

        private bool isWindowsSnmp;
        public bool IsWindowsSnmp { get { return isWindowsSnmp; } set { isWindowsSnmp = value; } }

        private string objectID;
        public string ObjectID { get { return objectID; } set { objectID = value; } }

        private bool port139Open;
        /// <summary>
        /// Separate from Ports. Setting Port445Open, for instance, does not add key 445 to that
        /// dictionary, and the reverse is also true.
        /// </summary>
        public bool Port139Open { get { return port139Open; } set { port139Open = value; } }

        private bool port135Open;
        public bool Port135Open { get { return port135Open; } set { port135Open = value; } }

        private bool port445Open;
        public bool Port445Open { get { return port445Open; } set { port445Open = value; } }

        private string versionMajor;
        /// <summary>
        /// Major and minor versions are kept as strings, so no numeric parsing or comparison
        /// happens here.
        /// </summary>
        public string VersionMajor { get { return versionMajor; } set { versionMajor = value; } }

        private string versionMinor;
        public string VersionMinor { get { return versionMinor; } set { versionMinor = value; } }

        private bool isApache;
        public bool IsApache { get { return isApache; } set { isApache = value; } }

        private string dnsName;
        public string DNSName { get { return dnsName; } set { dnsName = value; } }

        private string sshServer;
        public string SSHServer { get { return sshServer; } set { sshServer = value; } }

        private int pingTTL;
        public int PingTTL { get { return pingTTL; } set { pingTTL = value; } }

        private bool alreadyCheckedDnsName;
        /// <summary>
        /// Only stored. This class never sets it after a DNS lookup, and it never reads DNSName.
        /// </summary>
        public bool AlreadyCheckedDnsName { get { return alreadyCheckedDnsName; } set { alreadyCheckedDnsName = value; } }

        private string hardwareVersion;
        public string HardwareVersion { get { return hardwareVersion; } set { hardwareVersion = value; } }

        private string softwareVersion;
        public string SoftwareVersion { get { return softwareVersion; } set { softwareVersion = value; } }

        private string firmwareVersion;
        public string FirmwareVersion { get { return firmwareVersion; } set { firmwareVersion = value; } }

        private string deviceVersion;
        public string DeviceVersion { get { return deviceVersion; } set { deviceVersion = value; } }

        private string domainAdsi;
        public string DomainAdsi { get { return domainAdsi; } set { domainAdsi = value; } }

        private string adsite;
        public string ADsite { get { return adsite; } set { adsite = value; } }

        private string bias;
        public string Bias { get { return bias; } set { bias = value; } }

        private string userName;
        public string UserName { get { return userName; } set { userName = value; } }

        private string userDomain;
        public string UserDomain { get { return userDomain; } set { userDomain = value; } }

        private string netbiosName;
        public string NetbiosName { get { return netbiosName; } set { netbiosName = value; } }

        private string netbiosDomain;
        public string NetbiosDomain { get { return netbiosDomain; } set { netbiosDomain = value; } }

        private Dictionary<int, LastScannedField> sectionLastScannedTimes;
        /// <summary>
        /// Keyed by int, while SectionsRefreshedThisScan holds strings. Nothing here converts
        /// between the two kinds of key.
        /// </summary>
        public Dictionary<int, LastScannedField> SectionLastScannedTimes { get { return sectionLastScannedTimes; } set { sectionLastScannedTimes = value; } }

        /// <summary>
        /// Contains the sections of an asset that have been refreshed in this scan.
        /// </summary>
        /// <remarks>
        /// Use <see cref="IAsset.MarkSectionAsRefreshed(string)"/> to add to this collection and always keep a best practice.
        ///  Example of the best practice:
        ///  - Only use <see cref="IAsset.SectionLastScannedTimes"/>  OR  <see cref="SectionsRefreshedThisScan"/> to check if a section has been scanned this time.
        ///  - Use <see cref="IAsset.SectionLastScannedTimes"/>  AND  <see cref="SectionsRefreshedThisScan"/> if a section uses dependencies from another section. Then make sure to at least scan the dependency but preferably the whole section.
        ///    Conditions to rescan a section AND refresh all dependensies: 
        ///    - Check against section last scanned AND sections scanned this scan.
        ///    - If either one is out-dated, refresh it completely.
        ///  - If neither, then skip the section.
        ///  Creating states that contradicts the best practice may cause sections to refresh at random times, meaning they may not finish or result in endless scanning.
        /// </remarks>
        public HashSet<string> SectionsRefreshedThisScan { get => sectionsRefreshedThisScan; }
        /// <summary>
        /// Readonly with no setter, so the same set lasts for the object's lifetime and callers
        /// change it only through Add, Remove or Clear. OrdinalIgnoreCase makes "Software" and
        /// "software" one section. Nothing in this class clears it.
        /// </summary>
        private readonly HashSet<string> sectionsRefreshedThisScan = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

        private Dictionary<string, ScannedItemInterval> tblWaitTime;
        /// <summary>
        /// String-keyed with whatever comparer the assigned dictionary carries. This differs from
        /// the two string sets in this class, which always use OrdinalIgnoreCase.
        /// </summary>
        public Dictionary<string, ScannedItemInterval> TblWaitTime { get { return tblWaitTime; } set { tblWaitTime = value; } }

        private bool is64Bit;
        public bool Is64Bit { get { return is64Bit; } set { is64Bit = value; } }

        private System.DateTime loggedOn;
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue instead of the null used for
        /// the LsAgent times.
        /// </summary>
        public System.DateTime LoggedOn { get { return loggedOn; } set { loggedOn = value; } }

        private bool isNotCurrentDomain;
        public bool IsNotCurrentDomain { get { return isNotCurrentDomain; } set { isNotCurrentDomain = value; } }

        private string oU;
        public string OU { get { return oU; } set { oU = value; } }

        private string otherTypeDescription;
        public string OtherTypeDescription { get { return otherTypeDescription; } set { otherTypeDescription = value; } }

        private bool partOfDomain;
        /// <summary>
        /// Independent of IsNotCurrentDomain, and nothing here derives one flag from the other.
        /// </summary>
        public bool PartOfDomain { get { return partOfDomain; } set { partOfDomain = value; } }

        private string loggedOnUserSID;
        public string LoggedOnUserSID { get { return loggedOnUserSID; } set { loggedOnUserSID = value; } }

        private bool isRPCUnavailable;
        public bool IsRPCUnavailable { get { return isRPCUnavailable; } set { isRPCUnavailable = value; } }

        private List<string> fallBackTargets;
        /// <summary>
        /// Null until assigned and unrelated to the FallBack flag. Setting FallBack does not
        /// populate it.
        /// </summary>
        public List<string> FallBackTargets { get { return fallBackTargets; } set { fallBackTargets = value; } }

        private int windowsProductType;
        /// <summary>
        /// Stored as a raw int that starts at 0, with no mapping or validation in this class.
        /// </summary>
        public int WindowsProductType { get { return windowsProductType; } set { windowsProductType = value; } }

        private string windowsServicePack;
        public string WindowsServicePack { get { return windowsServicePack; } set { windowsServicePack = value; } }

        private string fQDN;
        /// <summary>
        /// Kept apart from DNSName, Hostname and NetbiosName. None of them is assembled from the
        /// others here.
        /// </summary>
        public string FQDN { get { return fQDN; } set { fQDN = value; } }

        private WindowsVersion windowsVersion;
        public WindowsVersion WindowsVersion { get { return windowsVersion; } set { windowsVersion = value; } }

        private AssetWmiInfo wmiInfo;
        public AssetWmiInfo WmiInfo { get { return wmiInfo; } set { wmiInfo = value; } }

        private bool isWindows10OrLater;
        public bool IsWindows10OrLater { get { return isWindows10OrLater; } set { isWindows10OrLater = value; } }

        private bool isDnsTargetMismatch;
        /// <summary>
        /// Only stored. This class never compares DNSName with IpAddress to set it.
        /// </summary>
        public bool IsDnsTargetMismatch { get { return isDnsTargetMismatch; } set { isDnsTargetMismatch = value; } }

        private string scanReference;
        public string ScanReference { get { return scanReference; } set { scanReference = value; } }

        private List<AixVitalProductData> aixVitalProductDatas;
        /// <summary>
        /// Null until assigned, like the other scan-result lists, so it needs a caller-created
        /// instance before adding entries.
        /// </summary>
        public List<AixVitalProductData> AixVitalProductDatas { get { return aixVitalProductDatas; } set { aixVitalProductDatas = value; } }
    }
}
