/*
 * Converts loose boolean text in JSON into bool for properties that opt in with the JsonConverter
 * attribute. It only reads; writing is left to default serialization.
 */
using System;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Linux.Dto
{
    public class BooleanJsonConverter : JsonConverter
    {
        public BooleanJsonConverter()
        {
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(bool);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Normalizes the token before matching. A JSON true gives "True" and then "true"; " N
            // " gives "n". A null token value yields null, which matches no case and falls
            // through.
            switch (reader.Value?.ToString().ToLower().Trim())
            {
                case "":
                case "true":
                case "1":
                case "y":
                {
                    return true;
                }
                case "false":
                case "0":
                case "n":
                {
                    return false;
                }
            }

            // Any other text is handed to a new JsonSerializer for the target type.
            return new JsonSerializer().Deserialize(reader, objectType);
        }

        /// <summary>
        /// Because CanWrite is false, Json.NET does not call the empty WriteJson when serializing.
        /// </summary>
        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }
    }
}
