/*
 * Maps system identification fields to short JSON keys for Newtonsoft.Json, covering make, model,
 * OS name, version, build, kernel release, domain role and market model.
 */
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Recognition;

public class SystemRecognitionData
{
    [JsonProperty("ma")]
    public string Make { get; set; }

    [JsonProperty("mo")]
    public string Model { get; set; }

    [JsonProperty("os")]
    public string OsName { get; set; }

    [JsonProperty("osv")]
    public string OsVersion { get; set; }

    [JsonProperty("osb")]
    public string OsBuildNumber { get; set; }

    [JsonProperty("okv")]
    public string OsKernelRelease { get; set; }

    /// <summary>
    /// As a plain int, it is left at 0 when the "r" key is missing on deserialization, rather than
    /// null.
    /// </summary>
    [JsonProperty("r")]
    public int WinDomainRole { get; set; }

    [JsonProperty("mmo")]
    public string MarketModel { get; set; }
}
