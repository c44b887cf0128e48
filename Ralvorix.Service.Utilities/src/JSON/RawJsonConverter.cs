/*
 * Writes string values into the output as raw JSON instead of as quoted strings. Reading is
 * disabled.
 */
using Newtonsoft.Json;
using System;

namespace Ralvorix.Service.Utilities.JSON
{
	public class RawJsonConverter : JsonConverter
	{
		public RawJsonConverter()
		{
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			// The string must already be valid JSON, because WriteRawValue inserts it unescaped.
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

		public override bool CanRead => false;
	}
}
