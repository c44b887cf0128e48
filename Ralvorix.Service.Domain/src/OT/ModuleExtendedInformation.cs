/*
 * Defines a module key/value entry and a converter between a list of these entries and one JSON
 * object. In that object, each property name is a Key and each string value is the matching Value.
 */
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Ralvorix.Service.Domain.OT;

public class ModuleExtendedInformation : IEntity
{
    public int Id { get; set; }

    public Guid ModuleId { get; set; }

    public string Key { get; set; }

    public string Value { get; set; }
}

public class ModuleExtendedInformationConverter : JsonConverter<List<ModuleExtendedInformation>>
{
    public override List<ModuleExtendedInformation> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Reading must start at the object's opening brace; an array or a scalar throws.
        if (reader.TokenType != JsonTokenType.StartObject)
        {
            throw new JsonException("Expected start of object");
        }

        var result = new List<ModuleExtendedInformation>();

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
            // Values must be JSON strings. For {"Vendor":"X","Slots":4}, the first pair is read
            // and the number 4 throws. Entries get only Key and Value, and Id and ModuleId keep
            // their defaults.
            if (reader.TokenType != JsonTokenType.String)
            {
                throw new JsonException("Expected string value.");
            }

            var value = reader.GetString();

            result.Add(new ModuleExtendedInformation { Key = key, Value = value });
        }

        // Reached only when the input ends before the closing brace.
        throw new JsonException("Expected end of object");
    }

    public override void Write(Utf8JsonWriter writer, List<ModuleExtendedInformation> value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();

        foreach (var item in value)
        {
            // Writes the entries in list order, one property each, so duplicate Keys become
            // repeated properties.
            writer.WriteString(item.Key, item.Value);
        }

        writer.WriteEndObject();
    }
}
