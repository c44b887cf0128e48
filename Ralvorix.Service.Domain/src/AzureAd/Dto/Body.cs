/*
 * Maps a Graph response body: an error, the @odata.context string and a list of untyped values.
 */
using System.Collections.Generic;
using Microsoft.Graph;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.AzureAd.Dto;

public sealed class Body
{
    /// <summary>
    /// Writing Microsoft.Graph.Error in full picks the Graph type over the Error type of the
    /// enclosing domain namespace.
    /// </summary>
    [JsonProperty("error")]
    public Microsoft.Graph.Error? Error { get; set; }

    [JsonProperty("@odata.context")]
    public string? OdataContext { get; set; }

    [JsonProperty("value")]
    public List<object>? Value { get; set; }
}
