/*
 * Builds an SMBiosItem, used as a Dictionary<string, SMBiosField>, from a JSON object by adding
 * one entry per property whose value has child tokens.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Service.Domain.Linux;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Ralvorix.Scanning.Linux.JSON
{
    public class SMBiosItemConverter : CustomCreationConverter<SMBiosItem>
    {
        public SMBiosItemConverter()
        {
        }

        public override SMBiosItem Create(System.Type objectType)
        {
            return new SMBiosItem();
        }

        public override bool CanConvert(System.Type objectType)
        {
            return objectType == typeof(SMBiosItem);
        }

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            // A null item deserializes to null.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            JObject jObject = JObject.Load(reader);
            SMBiosItem item = Create(objectType);

            // HasValues is true only for non-empty containers, so primitive values and empty
            // objects or arrays are skipped. For example, {"a":{"x":1},"b":"s","c":{}} yields a
            // single entry, "a".
            foreach (JProperty jProperty in jObject.Properties().Where(x => x.Value.HasValues))
            {
                ((Dictionary<string, SMBiosField>)item).Add(jProperty.Name, JsonConvert.DeserializeObject<SMBiosField>(jProperty.Value.ToString()));
            }

            return item;
        }
    }
}
