/*
 * Wraps a list of Response items serialized under the "responses" key; the list starts empty
 * instead of null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AzureAd.Dto
{
    public sealed class SignInResponsesDto
    {
        /// <summary>
        ///     Array of responses.
        /// </summary>
        [JsonProperty("responses")]
        public List<Response> Responses { get; set; } = new List<Response>();
    }
}
