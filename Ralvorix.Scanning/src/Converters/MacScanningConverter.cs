/*
 * Deserializes a Mac scan result from JSON with Newtonsoft, then gives each application whose
 * software record came out null a new record named from the raw JSON. ReadJson loads the token
 * into a JObject once, binds it to the result, and passes both to the filler so it can read values
 * the binding left out. Any exception is logged to the scanning section and rethrown unchanged.
 */
using System;
using Ralvorix.Service.Domain.Mac;
using Ralvorix.Service.Domain.Softwares;
using Ralvorix.Service.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ralvorix.Scanning.Converters
{
    public class MacScanningConverter : JsonConverter<MacScanResult>
    {
        public override MacScanResult ReadJson(JsonReader reader, Type objectType, MacScanResult existingValue, bool hasExistingValue,
            JsonSerializer serializer)
        {
            try
            {
                // A JSON null yields a null result before anything else is read.
                if (reader.TokenType == JsonToken.Null)
                    return null;

                // Keeping the loaded JObject lets the raw application entries be read again after
                // binding.
                var jObject = JObject.Load(reader);
                var scanResult = jObject.ToObject<MacScanResult>();
                SetSoftwareUniIfNull(scanResult, jObject);

                return scanResult;
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.ExtScanning, LogLevel.ERROR, "Error parsing JSON: " + e.Message);
                throw;
            }
        }

        private static void SetSoftwareUniIfNull(MacScanResult scanResult, JObject jObject)
        {
            if (scanResult.MacApplicationList == null)
                return;

            for (int i = 0; i < scanResult.MacApplicationList.Count; i++)
            {
                var app = scanResult.MacApplicationList[i];

                // Null entries are skipped, and existing records are left alone.
                if (app != null && app.SoftwareUni == null)
                {
                    // The name is read at the same index i, so the bound list and the JSON array
                    // must keep the same order.
                    app.SoftwareUni = new SoftwareUni
                    {
                        SoftwareName = GetSoftwareName(i, jObject),
                        OSType = 2
                    };
                }
            }
        }

        private static string GetSoftwareName(int index, JObject jObject)
        {
            var elementRaw = jObject["MacApplicationList"][index]["SoftwareUni"];
            // The key may be absent, leaving the token null; the ?. then makes the name null.
            return elementRaw?.ToString();
        }

        public override void WriteJson(JsonWriter writer, MacScanResult value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
