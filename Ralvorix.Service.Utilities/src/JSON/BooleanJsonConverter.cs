/*
 * Reads JSON values into bool and accepts 1/0, y/n, yes/no and true/false in any case and with
 * surrounding spaces. It never writes.
 */
using Newtonsoft.Json;
using System;

namespace Ralvorix.Service.Utilities.JSON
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
			// reader.Value holds the current token's value, so the number 1 and the string "Yes"
			// both become text to match.
			string text = reader.Value.ToString().ToLower()
				.Trim();
			switch (text)
			{
			case "1":
			case "y":
			case "yes":
			case "true":
				return true;
			case "0":
			case "n":
			case "no":
			case "false":
				return false;
			default:
				// Other text falls back to a new default serializer, which does not carry the
				// calling serializer's settings.
				return new JsonSerializer().Deserialize(reader, objectType);
			}
		}

		public override bool CanWrite => false;

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
		}
	}
}
