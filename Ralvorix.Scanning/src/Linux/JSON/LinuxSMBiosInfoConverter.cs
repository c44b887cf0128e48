/*
 * Deserializes the abstract LinuxSMBiosInfo with Json.NET by reading a "split" property and
 * choosing a concrete type, either DmiDecodeInfo or SolarisSmBiosInfo, to build from the same JSON
 * object.
 */
using System;
using System.Linq;
using Ralvorix.Service.Domain.Linux;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Ralvorix.Scanning.Linux.JSON
{
    public class LinuxSMBiosInfoConverter : CustomCreationConverter<LinuxSMBiosInfo>
    {
        public LinuxSMBiosInfoConverter()
        {
        }

        public override LinuxSMBiosInfo Create(Type objectType)
        {
            // ReadJson is overridden and never calls this, so this default instance only matters
            // to code that calls Create directly.
            return new DmiDecodeInfo();
        }

        public override bool CanConvert(Type objectType)
        {
            // The match is on the exact base type, so the subclasses are not handled here. That
            // keeps the ToObject calls below from re-entering this converter.
            return objectType == typeof(LinuxSMBiosInfo);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            JObject jObject = JObject.Load(reader);
            // When the property is absent, splitValue is null, which matches neither constant.
            string splitValue = jObject.Properties().FirstOrDefault(x => x.Name == "split")?.Value?.ToString();

            if (splitValue == LinuxSMBiosInfo.DmiSplit)
            {
                return jObject.ToObject<DmiDecodeInfo>(serializer);
            }

            if (splitValue == LinuxSMBiosInfo.SolarisSplit)
            {
                return jObject.ToObject<SolarisSmBiosInfo>(serializer);
            }

            // An unknown or missing split value gives null instead of throwing.
            return null;
        }
    }
}
