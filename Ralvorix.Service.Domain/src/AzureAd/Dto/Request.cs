/*
 * Builds one GET request for the members of a group, keyed by the group's Azure id.
 */
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.AzureAd.Dto;

public sealed class Request
{
    public Request(string azureId)
    {
        Id = azureId;
        // For an azureId of abc, Url becomes
        // /directoryObjects/abc/Microsoft.Graph.group/members?$select=objectId.
        Url = string.Format(GetMemberUrlFormatString(), azureId);
    }

    [JsonProperty("id")]
    public string Id { get; set; }

    [JsonProperty("method")]
    public string Method => "GET";

    [JsonProperty("url")]
    public string Url { get; set; }

    private string GetMemberUrlFormatString()
    {
        return "/directoryObjects/{0}/Microsoft.Graph.group/members?$select=objectId";
    }
}
