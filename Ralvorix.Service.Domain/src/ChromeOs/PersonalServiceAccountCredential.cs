/*
 * Maps the JSON of a service-account key file onto properties through Newtonsoft.Json attributes.
 * During deserialization, each snake_case key such as private_key or client_email fills its
 * PascalCase property, and keys with no matching attribute are not mapped.
 */
using System;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.ChromeOs
{
    /// <summary>
    /// https://developers.google.com/identity/protocols/oauth2/service-account#creatinganaccount
    /// </summary>
    public class PersonalServiceAccountCredential
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("project_id")]
        public string ProjectId { get; set; }

        [JsonProperty("private_key_id")]
        public string PrivateKeyId { get; set; }

        /// <summary>
        /// Receives the key text exactly as it appears in the JSON; nothing here parses or checks
        /// it.
        /// </summary>
        [JsonProperty("private_key")]
        public string PrivateKey { get; set; }

        [JsonProperty("client_email")]
        public string ClientEmail { get; set; }

        [JsonProperty("client_id")]
        public string ClientId { get; set; }

        [JsonProperty("auth_uri")]
        public string AuthUri { get; set; }

        [JsonProperty("token_uri")]
        public string TokenUri { get; set; }

        [JsonProperty("auth_provider_x509_cert_url")]
        public string AuthProviderX509CertUrl { get; set; }

        [JsonProperty("client_x509_cert_url")]
        public string ClientX509CertUrl { get; set; }
    }
}
