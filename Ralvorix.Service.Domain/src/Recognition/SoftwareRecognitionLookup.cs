/*
 * Shapes one software entry for Newtonsoft.Json output. The id fields and the raw install date are
 * ignored, and two computed read-only properties are written in their place.
 */
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Recognition;

/// <summary>
///     For serializing the software data sent back to the Cloud.
/// </summary>
public class SoftwareRecognitionLookup
{
    [JsonIgnore]
    public int CatalogSoftwareId { get; set; }
    [JsonIgnore]
    public string AssetId { get; set; }
    [JsonIgnore]
    public string SoftwareId { get; set; }

    /// <summary>
    /// Joins the two ignored ids with a comma, so SoftwareId "17" and CatalogSoftwareId 42
    /// serialize as "17,42", and a null SoftwareId gives ",42".
    /// </summary>
    [JsonProperty("software-id")]
    public string MetaData => $"{SoftwareId},{CatalogSoftwareId}";

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("vendor")]
    public string Publisher { get; set; }
        
    [JsonProperty("version")]
    public string Version { get; set; }

    [JsonProperty("info")]
    public string Info { get; set; }

    [JsonProperty("exe-path")]
    public string ExePath { get; set; }
    [JsonProperty("arch")]
    public string Architecture { get; set; }

    [JsonProperty("source-type")]
    public string SourceType { get; set; }
    [JsonIgnore]
    public string InstallDate { get; set; }

    /// <summary>
    /// Parses InstallDate with the current culture, converts it to UTC (treating a time with no
    /// zone as local) and returns Unix milliseconds. For example, 1970-01-02 00:00 UTC gives
    /// 86400000, while a null or unparsable string gives null, as does any exception inside the
    /// try.
    /// </summary>
    [JsonProperty("install-date")]
    public long? InstallDateAsTicks {
        get
        {
            try
            {
                if (DateTime.TryParse(InstallDate, out var date))
                {
                    return new DateTimeOffset(date.ToUniversalTime()).ToUnixTimeMilliseconds();
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
