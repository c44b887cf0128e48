using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Converters
{
    /// <summary>
    /// Newtonsoft JSON converter that correctly converts nullable booleans from and to JSON.
    /// </summary>
    public class NullableBooleanConverter : JsonConverter<bool?>
    {
        /// <summary>
        /// Collections which contain all the different accepted boolean strings (each string can have different casings) which will be translated
        /// to a boolean true or false.
        /// </summary>
        private static readonly HashSet<string> TrueStrings = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "true", "on", "yes", "1" };

        /// <summary>
        /// Both sets compare ignoring case, so "YES" and "Yes" match the same entry; the two sets
        /// must stay disjoint because the true set is checked first.
        /// </summary>
        private static readonly HashSet<string> FalseStrings = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "false", "off", "no", "0" };

        /// <summary>
        /// Accepts null, JSON booleans, integers and trimmed strings; any other token type, an
        /// unknown string or an integer that cannot convert throws a JsonException.
        /// </summary>
        public override bool? ReadJson(JsonReader reader, Type objectType, bool? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // Try and convert the JSON to a boolean using the tokentype.
            switch (reader.TokenType)
            {
                // The boolean is null in the JSON payload, return an empty nullable boolean.
                case JsonToken.Null:
                    // A JSON null maps to an empty nullable rather than false, so absence stays
                    // distinguishable from an explicit false.
                    return null;
                // The value is a boolean in the JSON payload.
                case JsonToken.Boolean:
                    // The value is already boolean, we can just return the reader value.
                    return (bool?)reader.Value;
                // The value is a range of numbers in the JSON payload.
                case JsonToken.Integer:
                    // Any non-zero integer counts as true, so 2 and -1 both read as true, not only
                    // 1.
                    try
                    {
                        // Every number which is a number and is not 0 should be converted to true.
                        return Convert.ToInt64(reader.Value) != 0;
                    }
                    catch
                    {
                        // Something went wrong trying to convert the integer.
                        throw new JsonException($"Cannot convert integer from JSON to nullable boolean");
                    }
                // The value is a string in the JSON payload.
                case JsonToken.String:
                    // Some customers are sending booleans as values like: "True", "TRUE", "False", ... 
                    // OData can also pass empty strings. Parse these to a boolean format as well.
                    string str = (reader.Value as string)?.Trim();
                    // Whitespace-only input is trimmed to empty first, so "   " also yields null
                    // instead of throwing.
                    if (string.IsNullOrEmpty(str))
                    {
                        // Since the string can be parsed as a nullable boolean return an empty nullable boolean.
                        return null;
                    }
                    // Check if the parsed string can be translated to a boolean true.
                    if (TrueStrings.Contains(str))
                    {
                        // The string could be parsed to a boolean true.
                        return true;
                    }
                    // Check if the parsed string can be translated to a boolean false.
                    if (FalseStrings.Contains(str))
                    {
                        // The string could be parsed to a boolean false.
                        return false;
                    }
                    // Throw an exception if the string could not be correctly translated to a boolean.
                    throw new JsonException($"Unable to convert string '{str}' from JSON to nullable boolean.");
                // No other option but to throw an exception. 
                default:
                    // The JSON token could be of another type which is not supported on nullable booleans.
                    throw new JsonException($"Unknown JSON token type {reader.TokenType} when reading nullable boolean.");
            }
        }

        /// <summary>
        /// Always writes a real JSON boolean or null, never the string forms accepted on read, so a
        /// value read as "yes" is written back as true.
        /// </summary>
        public override void WriteJson(JsonWriter writer, bool? value, JsonSerializer serializer)
        {
            // Check if the value has a nullabe bool set.
            if (!value.HasValue)
            {
                // The value does not have a nullable boolean value, so null should be returned.
                writer.WriteNull();
            }
            else
            {
                // Write the boolean as a JSON value.
                writer.WriteValue(value.Value);
            }
        }
    }
}
