/*
 * Holds one machine as reported by an SCCM site, with hardware, operating system and client fields
 * plus its network adapters and installed software. DetermineAssetType classifies the machine from
 * the client edition or, failing that, from operating system text. HasValidAssetData combines that
 * computed type with the stored AssetType and the adapter data to decide whether the record is
 * usable. Clone and CopyScanDataTo move scan data between instances, and a deep clone also clones
 * each adapter and software entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Service.Utilities.BaseClasses;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Sccm;

public class SccmAsset: IEntity
{
    /// <summary>
    /// Client editions that settle the type with no text matching; BuildInServers yields
    /// ExcludedTypes, and any edition missing from this table falls through to the operating system
    /// text.
    /// </summary>
    private static readonly Dictionary<ClientEdition, AssetTypes> ClientEditionAssetTypeMappings =
        new Dictionary<ClientEdition, AssetTypes>
        {
            { Sccm.ClientEdition.Server, AssetTypes.Member_Servers },
            { Sccm.ClientEdition.Workstation, AssetTypes.Workstations },
            { Sccm.ClientEdition.BuildInServers, AssetTypes.ExcludedTypes }
        };

    /// <summary>
    /// Stored AssetType values that HasValidAssetData accepts; Unknown, ExcludedTypes and every
    /// other value make the record invalid.
    /// </summary>
    private static readonly AssetTypes[] AllowedAssetTypes =
    {
        AssetTypes.Member_Servers, AssetTypes.Domain_Controllers, AssetTypes.Workstations,
        AssetTypes.Servers_and_Workstations
    };

    public List<SccmSoftware> SccmSoftwares { get; set; } = new List<SccmSoftware>();

    public List<SccmNetworkAdapter> SccmNetworkAdapters { get; set; } = new List<SccmNetworkAdapter>();

    public SccmAsset()
    {
        
    }

    [JsonIgnore]
    public int Id { get; set; }

    [JsonIgnore]
    public int SccmSiteId { get; set; }

    [JsonIgnore]
    public int? AssetId { get; set; }

    [JsonIgnore]
    public SccmSite SccmSite { get; set; }

    [JsonIgnore]
    public Asset Asset { get; set; }

    public DateTime LastScanDate { get; set; }
    
    public long ResourceId { get; set; }
    
    public string Name { get; set; }

    public string OperatingSystemNameandVersion { get; set; }

    public string ResourceDomainORWorkgroup { get; set; }
        
    public string FullDomainName { get; set; }

    public bool HasClient { get; set; }

    public ClientEdition? ClientEdition { get; set; }

    public string ClientVersion { get; set; }
        
    public DateTime? CreationDate { get; set; }

    public string CpuType { get; set; }
        
    public string PcManufacturer { get; set; }
        
    public string PcModel { get; set; }
        
    public int? NumberOfProcessors { get; set; }
        
    public long? TotalPhysicalMemory { get; set; }

    public string BiosSerialNumber { get; set; }

    public string OsCaption { get; set; }

    public string OsName { get; set; }

    public string CsdVersion { get; set; }

    public string OsManufacturer { get; set; }

    public string OsSerialNumber { get; set; }

    public string OsVersion { get; set; }

    public int? NormSpeed { get; set; }

    public int? NumberOfCores { get; set; }

    public string CpuManufacturer { get; set; }
        
    public AssetTypes AssetType { get; set; }

    public string IpAddress { get; set; }

    [JsonIgnore]
    public decimal? IpNumeric { get; set; }

    public override string ToString()
    {
        // Never returns null, so an asset without a name prints as an empty string.
        return Name ?? string.Empty;
    }
        
    public string GetIpAddress()
    {
        // Returns the IP of the first adapter in list order whose IP is non-empty, or null when
        // the list is empty or no adapter has one.
        return SccmNetworkAdapters.FirstOrDefault(x => !string.IsNullOrEmpty(x.IpAddress))?.IpAddress;
    }
        
    public string GetMacAddress()
    {
        // Uses the same first-match rule as GetIpAddress, applied to MAC addresses.
        return SccmNetworkAdapters.FirstOrDefault(x => !string.IsNullOrEmpty(x.MacAddress))?.MacAddress;
    }

    public List<string> GetMacAddresses()
    {
        // Distinct compares strings ordinally, so one MAC written in upper case and in lower case
        // appears twice.
        return SccmNetworkAdapters.Where(x => !string.IsNullOrEmpty(x.MacAddress)).Select(x => x.MacAddress).Distinct().ToList();
    }

    public AssetTypes DetermineAssetType()
    {
        AssetTypes assetType;

        // A mapped client edition wins over any text; for example, ClientEdition Workstation
        // returns Workstations even when OsCaption mentions server.
        if (ClientEdition.HasValue && ClientEditionAssetTypeMappings.TryGetValue(ClientEdition.Value, out assetType))
        {
            return assetType;
        }
            
        // Picks the first non-null field, not the first non-blank one, so an empty
        // OperatingSystemNameandVersion hides OsCaption and OsName and the result is Unknown.
        string operatingSystemData = (OperatingSystemNameandVersion?.ToLowerInvariant() ?? OsCaption?.ToLowerInvariant() ?? OsName?.ToLowerInvariant())?.ToLowerInvariant();
        if (string.IsNullOrWhiteSpace(operatingSystemData))
        {
            return AssetTypes.Unknown;
        }

        // Both words must appear somewhere in the text; it is checked before the "server" test,
        // so a domain controller string that mentions server still becomes Domain_Controllers.
        if (operatingSystemData.Contains("domain") && operatingSystemData.Contains("controller"))
        {
            assetType = AssetTypes.Domain_Controllers;
        }
        else if (operatingSystemData.Contains("server"))
        {
            // Any remaining text containing server lands here; for example, "windows server
            // standard" becomes Member_Servers.
            assetType = AssetTypes.Member_Servers;
        }
        else
        {
            // Non-blank text with neither keyword, such as "windows 10 enterprise", becomes
            // Workstations.
            assetType = AssetTypes.Workstations;
        }

        return assetType;
    }

    public bool HasValidAssetData()
    {
        var assetType = DetermineAssetType(); 
            
        // The allowed-type check reads the stored AssetType property, while the domain controller
        // rule uses the computed type; the two are separate values and need not agree. The record
        // fails if Name is blank, if the stored type is not allowed, or if a computed domain
        // controller has no domain or workgroup.
        if (string.IsNullOrWhiteSpace(Name) || !AllowedAssetTypes.Contains(AssetType) ||
            (assetType == AssetTypes.Domain_Controllers && string.IsNullOrWhiteSpace(ResourceDomainORWorkgroup)))
        {
            return false;
        }

        if (assetType != AssetTypes.Domain_Controllers)
        {
            // Uses IsNullOrWhiteSpace, which is stricter than GetIpAddress and HasIpAddress, so an
            // adapter whose IP holds only spaces does not count here.
            return SccmNetworkAdapters.Any(x => !string.IsNullOrWhiteSpace(x.IpAddress));
        }

        // A computed domain controller that has a domain passes even with no adapter IP at all.
        return true;
    }

    public SccmAsset Clone(bool deepClone)
    {
        // Copies the keys Id, AssetId and SccmSiteId, but not the SccmSite or Asset references.
        var clone = new SccmAsset
        {
            Id = Id,
            AssetId = AssetId,
            SccmSiteId = SccmSiteId
        };

        CopyScanDataTo(clone);

        // A shallow clone keeps the empty lists from its initializers, so it holds no adapters or
        // software at all rather than sharing the source's items.
        if (deepClone)
        {
            // Each child gets a new copy, but its SccmAssetId and SccmAsset back-reference stay
            // unset, because the adapter and software Clone methods do not copy them.
            clone.SccmNetworkAdapters = SccmNetworkAdapters.Select(x => x.Clone(true)).ToList();
            clone.SccmSoftwares = SccmSoftwares.Select(x => x.Clone(true)).ToList();
        }

        return clone;
    }

    /// <summary>
    /// Overwrites only the scalar fields assigned below; the target keeps its own keys,
    /// LastScanDate, navigation references and adapter and software lists.
    /// </summary>
    public void CopyScanDataTo(SccmAsset target)
    {
        target.Name = Name;
        target.ResourceId = ResourceId;
        target.OperatingSystemNameandVersion = OperatingSystemNameandVersion;
        target.ResourceDomainORWorkgroup = ResourceDomainORWorkgroup;
        target.FullDomainName = FullDomainName;
        target.PcManufacturer = PcManufacturer;
        target.PcModel = PcModel;
        target.NumberOfProcessors = NumberOfProcessors;
        target.TotalPhysicalMemory = TotalPhysicalMemory;
        target.BiosSerialNumber = BiosSerialNumber;
        target.OsCaption = OsCaption;
        target.OsName = OsName;
        target.CsdVersion = CsdVersion;
        target.OsManufacturer = OsManufacturer;
        target.OsSerialNumber = OsSerialNumber;
        target.OsVersion = OsVersion;
        target.NormSpeed = NormSpeed;
        target.NumberOfCores = NumberOfCores;
        target.CpuManufacturer = CpuManufacturer;
        target.AssetType = AssetType;
        target.IpAddress = IpAddress;
        target.IpNumeric = IpNumeric;
        target.ClientEdition = ClientEdition;
        target.ClientVersion = ClientVersion;
        target.HasClient = HasClient;
        target.CpuType = CpuType;
        target.CreationDate = CreationDate;
    }
}
