/*
 * Defines the contract for one scanned system's record, a mutable property bag that scanning code
 * fills in and reads while it probes a target. It holds identity and addressing, scan options, WMI
 * connection objects for registry, WMI and virtualization scopes, and per-protocol results from
 * SNMP, UPnP, DNS-SD, HTTP, FTP, SMTP and SSH. It also holds Linux and Mac results, OS and path
 * details, and credentials. Most members can be read and written, but seven have only a getter:
 * AssetIdNumeric, Relations, Mac, IsVistaOrLater, IsWin2000, Credentials and DebugInfo, so
 * implementations supply those values themselves. It also inherits IHasLoggingDescription.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management;
using System.Security;

using Ralvorix.Scanning.Linux;
using Ralvorix.Scanning.Mac;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.Bonjour;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.vCenter;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.Cli;
using Ralvorix.Service.Utilities.Credentials;
using Ralvorix.Service.Utilities.Database;
using Ralvorix.Service.Utilities.Ftp;
using Ralvorix.Service.Utilities.IpScanning;
using Ralvorix.Service.Utilities.Linux;
using Ralvorix.Service.Utilities.Logging;
using Ralvorix.Service.Utilities.MacAddresses;
using Ralvorix.Service.Utilities.Windows;

namespace Ralvorix.Scanning
{
    /// <summary>
    /// Represents data that is describing an asset.
    /// </summary>
    /// <remarks>
    /// Assets in Ralvorix are better known as "Systems" in usage. 
    /// At the time this interface was created it was more convenient to use the name "Asset" so this rename was done.
    /// </remarks>
    public interface IAsset : IHasLoggingDescription
    {
        string AssetUnique { get; set; }

        bool FirstScan { get; set; }

        /// <summary>
        /// Gets and sets the unique asset ID.
        /// </summary>
        string AssetID { get; set; }

        /// <summary>
        /// Callers can only read this number from the implementation and cannot assign it, unlike
        /// the string AssetID above.
        /// </summary>
        int AssetIdNumeric { get; }

        AssetTypes AssetType { get; set; }

        HostType? HostType { get; set; }

        ScannedBy ScannedBy { get; set; }

        string IpAddress { get; set; }

        /// <summary>
        /// Unlike ScanMethodDescription and ScanMethod, which are stored values, this is a method
        /// call that returns a string, so an implementation may work it out on each call.
        /// </summary>
        string GetScanMethod();

        string ScanMethodDescription { get; set; }

        bool ForceFullRescan { get; set; } 

        bool ScanOnIP { get; set; }

        bool DontPing { get; set; }

        int PingTimeoutSeconds { get; set; }

        bool IPIgnoreWindows { get; set; }

        bool IPIgnoreKnownWindows { get; set; }

        bool NoSsh { get; set; }

        int SshPort { get; set; }

        bool SavePingedIP { get; set; }

        int SipPort { get; set; }

        /// <summary>
        /// Keyed by int with one bool per key. Because it is settable, callers may replace the
        /// whole dictionary as well as change its entries.
        /// </summary>
        Dictionary<int, bool> Ports { get; set; }

        VCenter VCenter { get; set; }

        Esxi Esxi { get; set; }

        MacScanResult MacScanResult { get; set; }

        string Description { get; set; }

        string AssetName { get; set; }

        bool IsAssetNameDerivedFromDns { get; set; }

        string Model { get; set; }

        string SerialNumber { get; set; }

        long Uptime { get; set; }

        /// <summary>
        /// Eight ManagementBaseObject slots from System.Management, one per name suffix. Whatever
        /// sets them and whatever reads them share them through the asset, together with
        /// Objregistry and the scopes below.
        /// </summary>
        ManagementBaseObject MboParamsBIN { get; set; }

        ManagementBaseObject MboParamsDword { get; set; }

        ManagementBaseObject MboParamsQword { get; set; }

        ManagementBaseObject MboParamsEnumKey { get; set; }

        ManagementBaseObject MboParamsEnumValues { get; set; }

        ManagementBaseObject MboParamsExpanded { get; set; }

        ManagementBaseObject MboParamsMulti { get; set; }

        ManagementBaseObject MboParamsString { get; set; }

        ManagementClass Objregistry { get; set; }

        /// <summary>
        /// These three are separate ManagementScope values, and Options is the ConnectionOptions
        /// that goes with them. A ManagementScope has to be connected before queries run through
        /// it, as the cluster scan does with Connect.
        /// </summary>
        ManagementScope OmsRegistry { get; set; }

        ManagementScope OmsWMI { get; set; }

        ManagementScope OmsVirtualization { get; set; }

        ConnectionOptions Options { get; set; }

        IMacAddressCollection MacAddresses { get; set; }

        List<BonjourService> DnsSdServices { get; set; }

        IUpnp UpnpInfo { get; set; }

        ISnmp SnmpInfo { get; set; }

        List<AssetError> AssetErrors { get; set; }

        /// <summary>
        /// With only a getter, the implementation fixes which list instance is used, but callers
        /// can still add and remove entries through it.
        /// </summary>
        List<Relation> Relations { get; }

        LinuxScanResult LinuxScanResult { get; set; }

        string Sudo { get; set; }

        bool DmidecodeNotInstalled { get; set; }

        string Manufacturer { get; set; }

        /// <summary>
        /// Read-only, unlike the settable MacAddresses collection above it.
        /// </summary>
        string Mac { get; }

        string SystemSKU { get; set; }

        bool SameSubnet { get; set; }

        bool LoginSucceeded { get; set; }

        bool IsSolaris { get; set; }

        string Hostname { get; set; }

        string LsAgentVersion { get; set; }

        string IpAddressV6 { get; set; }

        string OldIpAddress { get; set; }

        ScanMethod ScanMethod { get; set; }

        string OScode { get; set; }

        string OSVersion { get; set; } 

        string OSBuildNumber { get; set; }

        /// <summary>
        /// Both flags have only getters, so implementations compute them rather than having them
        /// assigned. The settable OS fields are OScode, OSVersion and OSBuildNumber above.
        /// </summary>
        bool IsVistaOrLater { get; }

        bool IsWin2000 { get; }

        string ScanDestination { get; set; }

        string Domain { get; set; }

        string Programfiles { get; set; }

        string ProgramfilesX86 { get; set; }

        string SystemDrive { get; set; }

        string SystemRoot { get; set; }

        string ProgramData { get; set; }

        string Windir { get; set; }

        string AllUsersProfile { get; set; }

        bool StopScanning { get; set; }

        string Login { get; set; }

        /// <summary>
        /// Held as a SecureString rather than a plain string. It sits next to Login, while
        /// Credentials below is a separate read-only KeyRing.
        /// </summary>
        SecureString Password { get; set; }

        KeyRing Credentials { get; }

        ExtraDebugInfo DebugInfo { get; }

        IPortScanner PortScanner { get; set; }

        bool FTP { get; set; }

        string FtpHeader { get; set; }

        bool HTTP { get; set; }

        bool HTTPS { get; set; }

        /// <summary>
        /// An untyped ArrayList, so each element must be cast when read, and this interface does
        /// not fix the element type.
        /// </summary>
        ArrayList HardDisks { get; set; }

        List<HttpInfo> HttpData { get; set; }

        string HttpsServer { get; set; }

        string HttpServer { get; set; }

        string HttpTitle { get; set; }

        bool JetDirect { get; set; }

        string Location { get; set; }

        Printer MyPrinterInfo { get; set; }

        bool SIP { get; set; }

        bool SMTP { get; set; }

        string SMTPHeader { get; set; }

        bool SNMP { get; set; }

        bool SSH { get; set; }

        bool IsPrinter { get; set; }

        bool IsCisco { get; set; }

        string CiscoName { get; set; }

        bool IsNetwork { get; set; }

        bool IsWindowsSnmp { get; set; }

        string ObjectID { get; set; }

        bool Port139Open { get; set; }

        bool Port135Open { get; set; }

        bool Port445Open { get; set; }

        string VersionMajor { get; set; }

        string VersionMinor { get; set; }

        bool IsApache { get; set; }

        string DNSName { get; set; }

        string SSHServer { get; set; }

        int PingTTL { get; set; }

        bool AlreadyCheckedDnsName { get; set; }

        string HardwareVersion { get; set; }

        string SoftwareVersion { get; set; }

        string FirmwareVersion { get; set; }

        string DeviceVersion { get; set; }

        string DomainAdsi { get; set; }

        string ADsite { get; set; }

        string Bias { get; set; }

        string UserName { get; set; }

        string UserDomain { get; set; }

        string NetbiosName { get; set; }

        string NetbiosDomain { get; set; }

        /// <summary>
        /// SectionLastScannedTimes is keyed by int and TblWaitTime by string. Both are settable, so
        /// either one can be swapped out whole.
        /// </summary>
        Dictionary<int, LastScannedField> SectionLastScannedTimes { get; set; }

        Dictionary<string, WaitTimeField> TblWaitTime { get; set; }

        bool Is64Bit { get; set; }

        DateTime LoggedOn { get; set; }

        bool IsNotCurrentDomain { get; set; }

        string OU { get; set; }

        string OtherTypeDescription { get; set; }

        bool PartOfDomain { get; set; }

        string LoggedOnUserSID { get; set; }

        bool IsRPCUnavailable { get; set; }

        List<string> FallBackTargets { get; set; }

        int WindowsProductType { get; set; }

        string WindowsServicePack { get; set; }

        string FQDN { get; set; }

        WindowsVersion WindowsVersion { get; set; }
    }
}
