/*
 * Shapes one asset's inventory for Newtonsoft.Json, mapping the device, gateway and OS fields to
 * hyphenated JSON names and nesting the software entries under "software".
 */
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Recognition;

/// <summary>
/// Holds inventory information for a asset in json format.
/// </summary>
public class SoftwareInventoryLookup
{
    /// <summary>
    /// Ignored by the serializer, so the asset id stays local and is not written to the JSON.
    /// </summary>
    [JsonIgnore]
    public string AssetId { get; set; }

    [JsonProperty("device-id")]
    public string DeviceId { get; set; }

    [JsonProperty("device-mac")]
    public string DeviceMac { get; set; }

    [JsonProperty("gateway-mac")]
    public string GatewayMac { get; set; }

    [JsonProperty("arch")]
    public string DeviceArchitecture { get; set; }

    [JsonProperty("os-name")]
    public string OsName { get; set; }

    [JsonProperty("os-version")]
    public string OsVersion { get; set; }

    [JsonProperty("os-build")]
    public string OsBuild { get; set; }

    [JsonProperty("software")]
    public List<SoftwareRecognitionLookup> SoftwareRecognitions { get; set; }

}
