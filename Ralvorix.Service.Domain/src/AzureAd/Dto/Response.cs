/*
 * Maps one response item: the id of its request, the HTTP status, the body and the headers.
 */
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.AzureAd.Dto;

public sealed class Response
{
    [JsonProperty("id")]
    public string? Id { get; set; }

    [JsonProperty("status")]
    public int Status { get; set; }

    [JsonProperty("body")]
    public Body? Body { get; set; }

    public Headers Headers { get; set; }
}
