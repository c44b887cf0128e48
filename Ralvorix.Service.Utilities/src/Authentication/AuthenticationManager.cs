/*
 * Requests a machine-to-machine access token with the client-credentials grant. It builds a JSON
 * POST to the endpoint plus "/oauth/token" through a client from the injected factory and blocks
 * for the reply. A success status is parsed into AuthResponse; any other status throws with the
 * response body.
 */
using Ralvorix.Service.Utilities.HttpClient;
using Ralvorix.Service.Logging;

using Newtonsoft.Json;

using System;
using System.Net.Http;
using System.Text;

namespace Ralvorix.Service.Utilities.Authentication
{
    public class AuthenticationManager : IAuthenticationManager
    {
        private readonly IHttpClientFactory httpClientFactory;

        public AuthenticationManager(IHttpClientFactory httpClientFactory)
        {
            // A null factory fails at construction rather than at the first token request.
            this.httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
        }

        /// <summary>
        /// Waits on Task.Result, so transport faults surface wrapped in an AggregateException
        /// rather than as the inner exception.
        /// </summary>
        public AuthResponse GetM2mToken(string auth0EndPoint, string clientId, string clientSecret, string audience)
        {
            using (IHttpClient client = this.httpClientFactory.CreateClient())
            {
                HttpResponseMessage response = client.SendAsync(new HttpRequestMessage
                {
                    RequestUri = new Uri(auth0EndPoint + "/oauth/token"),
                    Method = HttpMethod.Post,
                    Content = new StringContent(JsonConvert.SerializeObject(new
                    {
                        client_id = clientId,
                        client_secret = clientSecret,
                        audience,
                        grant_type = "client_credentials"
                    }), Encoding.UTF8, "application/json")
                }).Result;

                if (response.IsSuccessStatusCode)
                {
                    AuthResponse result = JsonConvert.DeserializeObject<AuthResponse>(response.Content.ReadAsStringAsync().Result);
                    return result;
                }

                // A non-success status becomes a plain Exception whose message is the raw response
                // body, so callers see the server's error text.
                throw new Exception(response.Content.ReadAsStringAsync().Result);
            }
        }
    }
}
