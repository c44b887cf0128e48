using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.FeatureToggles;
using static Ralvorix.Service.Utilities.BaseClasses.AssetTypes;
using Ralvorix.Service.Utilities.Strings;
using System.ComponentModel.DataAnnotations;
using System.Text;
using Ralvorix.Service.Domain.Enums;

namespace Ralvorix.Service.Domain;

/// <summary>
/// Scanned device record. Its AssetUnique key is derived from host type, asset type, MAC, IP,
/// serial, VESA code, cloud id or region, with a random GUID as the last fallback.
/// </summary>
public class Asset : ICloud, IHasLoggingDescription
{
    /// <summary>
    /// These three lists start empty, so scan code can add to them without a null check.
    /// AssetCustom is not set here.
    /// </summary>
    public Asset()
    {
        AssetMacAddresses = new List<AssetMacAddress>();
        SnmpInfos = new List<SnmpInfo>();
        Operatingsystems = new List<OperatingSystem>();
    }

    /// <summary>
    /// This const defines the Azure manufacturer (microsoft corporation).
    /// </summary>
    public const string AzureManufacturer = "Microsoft Corporation";

    /// <summary>
    /// This const defines the aws manufacturer (Amazon).
    /// </summary>
    public const string AwsManufacturer = "Amazon";

    /// <summary>
    /// This const defines the google manufacturer (Google).
    /// </summary>
    public const string GoogleManufacturer = "Google";

    /// <summary>
    /// This const defines the VMware Workspace One EUM manufacturer (VMware Workspace One EUM (AirWatch)).
    /// </summary>
    public const string VMwareWorkspaceOneUemManufacturer = "VMware Workspace One EUM (AirWatch)";

    /// <summary>
    /// This const defines the Vesa manufacturer code length.
    /// </summary>
    public const int VesaManufacturerCodeLength = 3;

    public int Id { get; set; }
    public virtual List<Antivirus> Antiviruses { get; set; } = new();
    public virtual List<WindowsCluster.WindowsClusterNode> WindowsClusterNodes { get; set; } = new();

    /// <summary>
    /// gets or sets the asset relation with users
    /// </summary>
    public virtual List<AssetUserRelation> AssetUserRelations { get; set; } = new();

    /// <summary>
    /// gets or sets the asset relation with softwarehistory
    /// </summary>
    public virtual List<Softwares.SoftwareHistory> SoftwareHistories { get; set; } = new();

    #region generated properties

    /// <summary>
    /// the database id of the asset
    /// </summary>
    public string? AssetUnique { get; set; }

    /// <summary>
    /// login windows domain name
    /// </summary>
    public string? Domain { get; set; }

    /// <summary>
    /// if null scanned by ip range
    /// when not null the last logged on user
    /// </summary>
    public string? Username { get; set; }

    /// <summary>
    /// the domain name of the user
    /// </summary>
    public string? Userdomain { get; set; }

    /// <summary>
    /// full name of computer
    /// </summary>
    public string? FQDN { get; set; }

    /// <summary>
    /// the ip address of the assset
    /// </summary>
    public string? IPAddress { get; set; }

    /// <summary>
    /// the numeric ipaddress
    /// </summary>
    public decimal? IPNumeric { get; set; }

    /// <summary>
    /// site id ...
    /// </summary>
    public decimal? SiteID { get; set; }

    /// <summary>
    /// tells us by which scanserver this asset is scanned
    /// </summary>
    public string? Scanserver { get; set; }

    /// <summary>
    /// OS code (only for OS assets ...)
    /// </summary>
    public string? OScode { get; set; }

    /// <summary>
    /// the service pack level of the operating system
    /// </summary>
    public decimal? SP { get; set; }

    /// <summary>
    /// user defined description
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// user defined flag whether the description may be overwritten by scan results.
    /// </summary>
    public bool? Descriptionlock { get; set; }

    /// <summary>
    /// the type of the asset
    /// </summary>
    public AssetTypes Assettype { get; set; }

    /// <summary>
    /// lock the asset type from updating after a scan..
    /// </summary>
    public bool? AssetTypeLock { get; set; }

    /// <summary>
    /// the main name of the asset
    /// </summary>
    public string? AssetName { get; set; }

    /// <summary>
    /// user defined flag whether the assetname may be overwritten by scan results.
    /// </summary>
    public bool? AssetNameLock { get; set; }

    /// <summary>
    /// mac address(es) of the assset
    /// </summary>
    public string? Mac { get; set; }

    /// <summary>
    /// the date/time on which this asset was scanned the first time
    /// </summary>
    public DateTime? Firstseen { get; set; }

    /// <summary>
    /// the date/time on which this asset was scanned the last time
    /// </summary>
    public DateTime? Lastseen { get; set; }

    /// <summary>
    /// the credentials that were used to retrieve the asset and which scanned it successfully the last time. Read-Only
    /// </summary>
    public string? LastseenCredentials { get; set; }

    /// <summary>
    /// the date/time on which the asset was last tried to scan
    /// </summary>
    public DateTime? Lasttried { get; set; }

    /// <summary>
    /// contains the credential(s) used for the last try to scan this asset.
    /// </summary>
    public string? LasttriedCredentials { get; set; }

    /// <summary>
    /// the date/time on which the last scan event (i.e manual scan) for the asset was triggered
    /// </summary>
    public DateTime? Lasttriggered { get; set; }

    /// <summary>
    /// the credentials used for the last scan event (i.e manual scan) for this asset
    /// </summary>
    public string? LasttriggeredCredentials { get; set; }

    /// <summary>
    /// the date/time on which the asset was scheduled to be scanned
    /// </summary>
    public DateTime? LastScheduled { get; set; }

    /// <summary>
    /// the date/time on which the asset actively last responded on a IP scan after if was found inactive
    /// </summary>
    public DateTime? LastActiveScan { get; set; }

    /// <summary>
    /// the date/time on which IP scan was performed the last time
    /// </summary>
    public DateTime? LastIPScan { get; set; }

    /// <summary>
    /// date/time on which Ralvorix push was done last time.
    /// </summary>
    public DateTime? LastLsPush { get; set; }

    /// <summary>
    /// the date/time on which any asset property was changed the last time
    /// </summary>
    public DateTime? LastSaved { get; set; }

    /// <summary>
    /// the date/time on which any SNMP-based performance scan was performed
    /// </summary>
    public DateTime? LastPerformanceScan { get; set; }

    /// <summary>
    /// uptime in hours
    /// </summary>
    public decimal? Uptime { get; set; }

    /// <summary>
    /// memory in mb
    /// </summary>
    public decimal? Memory { get; set; }

    /// <summary>
    /// the nr of processors
    /// </summary>
    public decimal? NrProcessors { get; set; }

    /// <summary>
    /// the processor used
    /// </summary>
    public string? Processor { get; set; }

    /// <summary>
    /// version of the Ralvorix scan server which performs the scan
    /// </summary>
    public string? ServiceVersion { get; set; }

    /// <summary>
    /// version of Ralvorix.exe that was pushed last time this asset was scanned. Read-Only
    /// </summary>
    public string? LsPushVersion { get; set; }

    public DateTime? lastWorkgroupScan { get; set; }

    /// <summary>
    /// link to the location of this asset in location table (between 1 and 999) (used to be the [Office] column)
    /// </summary>
    public int LocationID { get; set; }

    /// <summary>
    /// boolean whether the mac address have been manually added
    /// </summary>
    public bool ManualMAC { get; set; }

    /// <summary>
    /// the date/time on which any property was changed the last time
    /// </summary>
    public DateTime LastChanged { get; set; }

    /// <summary>
    /// the date/time on which the last LsPush was scanned with fallback scan server
    /// </summary>
    public DateTime? LastLsFallBack { get; set; }

    public string? BuildNumber { get; set; }

    public string? Version { get; set; }

    public string? LsAgentVersion { get; set; }

    public DateTime? LastLsAgent { get; set; }

    public string? LsAgentVersionThroughRelay { get; set; }

    public DateTime? LastLsAgentThroughRelay { get; set; }

    public string? LsAgentVersionDirect { get; set; }

    public DateTime? LastLsAgentDirect { get; set; }

    public virtual List<AssetCustom>? AssetCustom { get; set; }

    /// <summary>
    /// gets or sets the assetsnmpinfos
    /// </summary>
    public virtual List<SnmpInfo>? SnmpInfos { get; set; }

    /// <summary>
    /// gets or sets the assetmac addresses
    /// </summary>
    public virtual List<AssetMacAddress>? AssetMacAddresses { get; set; }

    /// <summary>
    /// gets or sets the operatingSystems
    /// </summary>
    public virtual List<OperatingSystem>? Operatingsystems { get; set; }

    public HostType? HostType { get; set; }

    public DateTime? LastSccmScan { get; set; }

    public DateTime? LastAssetRadarScan { get; set; }

    public string? CloudId { get; set; }

    [Obsolete("The use of this column has been moved to the new table tblAssetsCloudStatus")]
    public int CloudStatusId { get; set; }

    public Guid? RecognitionDeviceId { get; set; }

    public ScannedBy ScannedBy { get; set; }

    public AssetCreatedBy CreatedBy { get; set; }

    #endregion generated properties

    public List<IndirectScan>? IndirectScans { get; set; }

    /// <summary>
    /// The order matters. A derived key wins first. If none can be derived, an existing non-blank
    /// AssetUnique is kept, so the device keeps its identity. Only then is a random GUID issued.
    /// Manufacturer, serial and VESA code come from the first AssetCustom entry only.
    /// </summary>
    public string CreateAssetUnique()
    {
        if (TryCreateAssetUnique(new CreateAssetUniqueModel { AssetType = Assettype, Domain = Domain, AssetName = AssetName, Mac = Mac, Ip = IPAddress, Manufacturer = AssetCustom.Count > 0 ? AssetCustom[0].Manufacturer : string.Empty,
                   SerialNumber = AssetCustom.Count > 0 ? AssetCustom[0].Serialnumber : string.Empty,
                   MonitorVesaCode = AssetCustom.Count > 0 ? AssetCustom[0].VesaManufacturerCode : string.Empty }, out var assetUnique))
            return assetUnique;

        if (!string.IsNullOrWhiteSpace(AssetUnique))
        {
            Logger.LogSection(LogSection.WindowsCollector, LogLevel.Debug, $"keepAssetUnique: {Assettype}, Id: {Id}, AssetUnique:{AssetUnique}");
            return AssetUnique;
        }

        return NewRandomAssetUnique();
    }

    /// <summary>
    /// Unlike the instance overload, this one has no stored key to fall back on. Whenever nothing
    /// can be derived, it returns a fresh random GUID.
    /// </summary>
    public static string CreateAssetUnique(CreateAssetUniqueModel createAssetUniqueModel)
    {
        if (TryCreateAssetUnique(createAssetUniqueModel, out var assetUnique))
            return assetUnique;

        return NewRandomAssetUnique();
    }

    /// <summary>
    /// Precedence runs host type, then the Unknown, Mobile and ExtendedDisplay rules, then the
    /// generic MAC/IP rule, then the cloud, region and monitor rules. It returns false with a null
    /// key when nothing applies.
    /// </summary>
    public static bool TryCreateAssetUnique(CreateAssetUniqueModel createAssetUniqueModel, out string assetUnique)
    {
        assetUnique = AssetUniqueFromHostType(createAssetUniqueModel);
        if (!string.IsNullOrEmpty(assetUnique))
            return true;

        switch (createAssetUniqueModel.AssetType)
        {
            case Unknown:
                // Always succeeds. For example, Domain "CORP" and AssetName "PC01" give
                // "CORP\PC01$". Empty parts still yield "\$".
                assetUnique = createAssetUniqueModel.Domain + @"\" + createAssetUniqueModel.AssetName + @"$";
                return true;
            case Mobile:
                if (!string.IsNullOrEmpty(createAssetUniqueModel.Mac))
                {
                    // The leading "-" keeps mobile keys apart from the plain MAC keys used for
                    // other types. With an empty MAC and IP the key is just "-".
                    assetUnique = @"-" + createAssetUniqueModel.Mac;
                    return true;
                }
                assetUnique = @"-" + createAssetUniqueModel.Ip;
                return true;
            case AssetTypes.ExtendedDisplay:
                // Extended displays are keyed only by DeviceGuid and never reach the MAC/IP rule.
                // Guid.Empty means no key.
                if (createAssetUniqueModel.DeviceGuid == Guid.Empty)
                {
                    assetUnique = null;
                    return false;
                }
                assetUnique = createAssetUniqueModel.DeviceGuid.ToString();
                return true;
        }

        // Every type not handled above is keyed by MAC or IP here when one is present. The cases
        // below are reached only without them, or for monitors.
        assetUnique = AssetUniqueWhenIsNotAMonitor(createAssetUniqueModel.AssetType, createAssetUniqueModel.Mac, createAssetUniqueModel.Ip,
            createAssetUniqueModel.SerialNumber);

        if (!string.IsNullOrEmpty(assetUnique))
            return true;

        switch (createAssetUniqueModel.AssetType)
        {
            case Macintosh:
                if (string.IsNullOrEmpty(createAssetUniqueModel.Mac) && string.IsNullOrEmpty(createAssetUniqueModel.Ip))
                {
                    assetUnique = null;
                    return false;
                }
                assetUnique = CreateAssetUniqueForMacintosh(createAssetUniqueModel.Mac, createAssetUniqueModel.Ip);
                return true;
            case AzureStorageAccount:
            case AwsEc2:
            case AzureVmClassic:
            case GoogleComputeEngine:
                if (string.IsNullOrWhiteSpace(createAssetUniqueModel.Uuid))
                {
                    assetUnique = null;
                    return false;
                }
                assetUnique = createAssetUniqueModel.Uuid;
                return true;
            case AwsRegion:
                if (string.IsNullOrWhiteSpace(createAssetUniqueModel.Region))
                {
                    assetUnique = null;
                    return false;
                }
                // For example, Region "eu-west-1" gives "AwsRegion - eu-west-1".
                assetUnique = $"{createAssetUniqueModel.AssetType} - {createAssetUniqueModel.Region}";
                return true;
            case AssetTypes.Monitor:
                // Monitors are skipped by the MAC/IP rule, so they are keyed by VESA code and
                // serial number alone.
                return TryCreateAssetUniqueForMonitor(createAssetUniqueModel, out assetUnique);
        }

        assetUnique = null;
        return false;
    }

    private static bool TryCreateAssetUniqueForMonitor(CreateAssetUniqueModel createAssetUniqueModel, out string assetUnique)
    {
        assetUnique = null;
        var vesaCode = GetMonitorVesaCode(createAssetUniqueModel);
        // Both the VESA code and the serial number are required. Without either, no monitor key is
        // produced.
        if (string.IsNullOrEmpty(vesaCode) || string.IsNullOrEmpty(createAssetUniqueModel.SerialNumber))
            return false;

        assetUnique = FormatMonitorAssetUnique(vesaCode, createAssetUniqueModel.SerialNumber);
        return true;
    }

    private static string GetMonitorVesaCode(CreateAssetUniqueModel createAssetUniqueModel)
    {
        // An explicit MonitorVesaCode is preferred. Manufacturer is used only when it also has the
        // shape of a VESA code.
        if (IsVesaManufacturerCode(createAssetUniqueModel.MonitorVesaCode))
            return createAssetUniqueModel.MonitorVesaCode;
        return IsVesaManufacturerCode(createAssetUniqueModel.Manufacturer) ? createAssetUniqueModel.Manufacturer : null;
    }

    public static bool IsVesaManufacturerCode(string value)
    {
        // A valid code has exactly three characters and no '-'. '-' is the separator in the
        // monitor key. Null gives false.
        return value?.Length == VesaManufacturerCodeLength && !value.Contains('-');
    }

    public static string FormatMonitorAssetUnique(string vesaManufacturerCode, string serialNumber)
    {
        // For example, code "ABC" and serial "12345" give "M-ABC-12345".
        return $"M-{vesaManufacturerCode}-{serialNumber}";
    }

    private static string NewRandomAssetUnique()
    {
        var assetUnique = Guid.NewGuid();
        Logger.LogSection(LogSection.WindowsCollector, LogLevel.Debug, $"createRandomAssetUnique with: {assetUnique}");

        return assetUnique.ToString();
    }

    /// <summary>
    /// Returns an empty string, not null, when the host type gives no key, so the caller falls
    /// through to the type rules.
    /// </summary>
    private static string AssetUniqueFromHostType(CreateAssetUniqueModel createAssetUniqueModel)
    {
        if (createAssetUniqueModel.HostType != null)
        {
            switch (createAssetUniqueModel.HostType)
            {
                case Enums.HostType.VMwareWorkspaceOneUem:
                    // Workspace One devices prefer the Uuid, then the MAC.
                    if (createAssetUniqueModel.Uuid.HasValue())
                    {
                        return createAssetUniqueModel.Uuid;
                    }
                    else if (createAssetUniqueModel.Mac.HasValue())
                    {
                        return createAssetUniqueModel.Mac;
                    }
                    break;
                case Enums.HostType.Azure:
                case Enums.HostType.Intune:
                case Enums.HostType.AzureAd:
                    // Fallback order is DeviceGuid, then Domain\Name$, then MAC, then IP$, then
                    // bare name.
                    if (createAssetUniqueModel.DeviceGuid != Guid.Empty)
                    {
                        return createAssetUniqueModel.DeviceGuid.ToString();
                    }
                    if (!string.IsNullOrWhiteSpace(createAssetUniqueModel.Domain))
                    {
                        // Only Domain is checked here, so an empty AssetName still gives "CORP\$".
                        return createAssetUniqueModel.Domain + @"\" + createAssetUniqueModel.AssetName + @"$";
                    }
                    if (!string.IsNullOrEmpty(createAssetUniqueModel.Mac))
                    {
                        return createAssetUniqueModel.Mac;
                    }
                    if (!string.IsNullOrEmpty(createAssetUniqueModel.Ip))
                    {
                        return createAssetUniqueModel.Ip + @"$";
                    }
                    if (!string.IsNullOrEmpty(createAssetUniqueModel.AssetName))
                    {
                        return createAssetUniqueModel.AssetName;
                    }
                    break;
            }

        }
        return string.Empty;
    }

    private static string AssetUniqueWhenIsNotAMonitor(AssetTypes type, string mac, string ip, string serialNumber)
    {
        // When the toggle is on, MAC plus serial gives keys like "00:11:22:33:44:55-SN1". Flipping
        // the toggle changes the keys derived for the same device.
        if (FeatureTogglesProvider.IsNewNonWindowsMergingLogicEnabled && type != AssetTypes.Monitor && !string.IsNullOrEmpty(mac) && !string.IsNullOrEmpty(serialNumber))
        {
            return mac + "-" + serialNumber;
        }
        // Monitors never get a MAC or IP key, even when they have one.
        if (type != AssetTypes.Monitor && !string.IsNullOrEmpty(mac))
        {
            return mac;
        }
        if (type != AssetTypes.Monitor && !string.IsNullOrEmpty(ip))
        {
            return ip + @"$";
        }
        return string.Empty;
    }

    /// <summary>
    /// Only null is checked here, so a non-null empty MAC is returned as it is.
    /// </summary>
    public static string CreateAssetUniqueForMacintosh(string macAddress, string ipAddress)
    {
        if (macAddress != null)
        {
            return macAddress;
        }

        if (ipAddress != null)
        {
            return ipAddress + @"$";
        }

        // When both values are null, every call returns a different key.
        return Guid.NewGuid().ToString();
    }

    /// <summary>
    /// Only non-blank name, key and IP are included. The Id is always written. The result ends with
    /// a space.
    /// </summary>
    public string LoggingDescription
    {
        get
        {
            var builder = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(AssetName))
            {
                builder.Append("AssetName: " + AssetName + " ");
            }
            if (!string.IsNullOrWhiteSpace(AssetUnique))
            {
                builder.Append("AssetUnique: " + AssetUnique + " ");
            }
            builder.Append($"AssetId: {Id} ");
            if (!string.IsNullOrWhiteSpace(IPAddress))
            {
                builder.Append("IPAddress: " + IPAddress + " ");
            }
            return builder.ToString();
        }
    }

    /// <summary>
    /// Data required to create an asset unique
    /// </summary>
    public record CreateAssetUniqueModel
    {
        /// <summary>
        /// type of the asset
        /// </summary>
        public AssetTypes AssetType { get; set; }

        /// <summary>
        /// login window domain name
        /// </summary>
        public string Domain { get; set; }

        /// <summary>
        /// the main name of the asset
        /// </summary>
        public string AssetName { get; set; }

        /// <summary>
        /// mac address(es) of the assset
        /// </summary>
        public string Mac { get; set; } = string.Empty;

        /// <summary>
        /// the ip address of the assset
        /// </summary>
        public string Ip { get; set; } = string.Empty;

        /// <summary>
        /// the manufacturer of the device
        /// </summary>
        public string Manufacturer { get; set; } = string.Empty;

        /// <summary>
        /// the serial number of the device
        /// </summary>
        public string SerialNumber { get; set; } = string.Empty;

        /// <summary>
        /// the VESA manufacturer code of the monitor (SAPWV55 TN-464)
        /// </summary>
        public string MonitorVesaCode { get; set; } = string.Empty;

        /// <summary>
        /// the Uuid of the device
        /// </summary>
        public string Uuid { get; set; } = string.Empty;

        /// <summary>
        /// the Region of the device
        /// </summary>
        public string Region { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to Unknown rather than null. The host-type switch is entered, but no case shown
        /// matches it.
        /// </summary>
        public HostType? HostType { get; set; } = Enums.HostType.Unknown;

        /// <summary>
        /// Guid.Empty means no device id. It is treated as absent by the key rules.
        /// </summary>
        public Guid DeviceGuid { get; set; } = Guid.Empty;
    }
}
