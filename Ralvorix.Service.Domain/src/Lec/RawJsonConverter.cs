/*
 * A write-only Newtonsoft converter that emits a string's text verbatim as raw JSON instead of as
 * a quoted string.
 */
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Lec;

public class RawJsonConverter : JsonConverter
{
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        // A string holding {"a":1} is written as an object, not escaped, so the text must already
        // be valid JSON.
        writer.WriteRawValue(value.ToString());
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }

    public override bool CanConvert(Type objectType)
    {
        return typeof(string).IsAssignableFrom(objectType);
    }

    /// <summary>
    /// Returning false makes Newtonsoft skip this converter when deserialising, so ReadJson is not
    /// reached.
    /// </summary>
    public override bool CanRead => false;
}
