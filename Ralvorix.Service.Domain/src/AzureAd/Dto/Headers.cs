/*
 * Reads the Retry-After header value as a raw string.
 */
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.AzureAd.Dto;

public sealed class Headers
{
    [JsonProperty("Retry-After")]
    public string RetryAfter { get; set; }
}
