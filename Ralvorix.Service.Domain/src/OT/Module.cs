/*
 * Describes one module: identifiers, firmware, its bus configuration with position and width, its
 * asset, firmware history, extended information, nested bus configurations and scan records.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Ralvorix.Service.Domain.Enums.NetworkDiscovery.OT;

namespace Ralvorix.Service.Domain.OT;

public class Module
{
    public Guid Id { get; set; }
    public int AssetId { get; set; }
    public Guid? BusConfigId { get; set; }
    public string Name { get; set; }
    public string Manufacturer { get; set; }
    public string Type { get; set; }
    public string Firmware { get; set; }
    public string Mac { get; set; }
    public string SerialNumber { get; set; }
    public string Model { get; set; }
    public string Route { get; set; }
    public int? PositionInBusConfig { get; set; }
    public int? Width { get; set; }
    public string PartNumber { get; set; }
    public DateTime FirstSeen { get; set; }
    public DateTime LastChanged { get; set; }
    public Asset Asset { get; set; }
    public List<ModuleFirmwareHistory> FirmwareHistory { get; set; } = [];
    /// <summary>
    /// Serialized through ModuleExtendedInformationConverter as a flat JSON object of string pairs,
    /// not an array.
    /// </summary>
    [JsonConverter(typeof(ModuleExtendedInformationConverter))]
    public List<ModuleExtendedInformation> ExtendedInformation { get; set; } = [];
    /// <summary>
    /// Nullable, but it starts as Unknown, so a new module reports Unknown until it is set.
    /// </summary>
    public ComponentType? ComponentType { get; set; } = Enums.NetworkDiscovery.OT.ComponentType.Unknown;
    public List<BusConfig> BusConfigs { get; set; } = [];
    public List<OTScannedBy> ScannedBy { get; set; } = [];
}
