/*
 * Holds a token response body, mapping its snake_case JSON fields onto properties through
 * Newtonsoft.Json attributes.
 */
using Newtonsoft.Json;

using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Ralvorix.Service.Utilities.Authentication
{
    public class AuthResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
        /// <summary>
        /// Kept as the raw number from the response; nothing here turns it into an expiry time.
        /// </summary>
        [JsonProperty("expires_in")]
        public long ExpiresIn { get; set; }
        [JsonProperty("scope")]
        public string Scope { get; set; }
        [JsonProperty("token_type")]
        public string TokenType { get; set; }
    }
}
