/*
 * Describes a main module: its network identity, scan records, firmware history, bus
 * configurations and key/value extended information. The nested converter serializes
 * ExtendedInformation as one flat JSON object of string pairs rather than an array. On reading, it
 * turns each property back into an entry, in property order.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Ralvorix.Service.Domain.Enums.NetworkDiscovery.OT;

namespace Ralvorix.Service.Domain.OT;

public class MainModule
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string Mac { get; set; }
    public string IPAddress { get; set; }
    public decimal? IPNumeric { get; set; }
    public DateTime? FirstSeen { get; set; }
    public DateTime LastChanged { get; set; }
    public List<OTScannedBy> ScannedBy { get; set; } = [];
    public DateTime? LastSeen { get; set; }
    public string Manufacturer { get; set; }
    public string Model { get; set; }
    public string Route { get; set; }
    public string SerialNumber { get; set; }
    public bool? IsNetworkNode { get; set; }
    /// <summary>
    /// Serialized under the JSON name Firmware, not FirmwareVersion.
    /// </summary>
    [JsonPropertyName("Firmware")]
    public string FirmwareVersion { get; set; }
    /// <summary>
    /// Uses the nested converter below, so a JSON array in this position fails to read.
    /// </summary>
    [JsonConverter(typeof(MainModuleExtendedInformationConverter))]
    public List<MainModuleExtendedInformation> ExtendedInformation { get; set; } = [];
    public List<MainModuleFirmwareHistory> FirmwareHistory { get; set; } = [];
    public ComponentType ComponentType { get; set; }
    public List<BusConfig> BusConfigs { get; set; } = [];
    public string PartNumber { get; set; }
    public class MainModuleExtendedInformationConverter : JsonConverter<List<MainModuleExtendedInformation>>
    {
        public override List<MainModuleExtendedInformation> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // The reader must sit on the opening brace; any other token throws.
            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException("Expected start of object");
            }

            var result = new List<MainModuleExtendedInformation>();

            while (reader.Read())
            {
                if (reader.TokenType == JsonTokenType.EndObject)
                {
                    return result;
                }

                if (reader.TokenType != JsonTokenType.PropertyName)
                {
                    throw new JsonException("Expected property name token.");
                }

                // Get the key.
                var key = reader.GetString();

                // Move to the value.
                reader.Read();
                // Only string values are accepted; numbers, booleans, null or nested objects
                // throw. Example: {"Slot":"3"} gives one entry with Key Slot and Value 3, and Id
                // and MainModuleId keep their defaults.
                if (reader.TokenType != JsonTokenType.String)
                {
                    throw new JsonException("Expected string value.");
                }

                var value = reader.GetString();

                result.Add(new MainModuleExtendedInformation { Key = key, Value = value });
            }

            // Reached only when the input ends before the closing brace.
            throw new JsonException("Expected end of object");
        }

        public override void Write(Utf8JsonWriter writer, List<MainModuleExtendedInformation> value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            foreach (var item in value)
            {
                // Each entry becomes one property, so entries that share a Key are written as
                // repeated properties.
                writer.WriteString(item.Key, item.Value);
            }
            writer.WriteEndObject();
        }
    }
}
