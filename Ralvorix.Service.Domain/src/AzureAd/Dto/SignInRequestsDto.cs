/*
 * Wraps a list of Request items serialized under the "requests" key; the list starts empty instead
 * of null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AzureAd.Dto
{
    public sealed class SignInRequestsDto
    {
        /// <summary>
        ///     Array of request.
        /// </summary>
        [JsonProperty("requests")]
        public List<Request> Requests { get; set; } = new List<Request>();
    }
}
