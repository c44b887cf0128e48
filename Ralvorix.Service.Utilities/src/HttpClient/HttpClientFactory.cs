/*
 * Creates HTTP clients without configuring any proxy. CreateBaseClient builds a plain HttpClient,
 * optionally around a caller's handler. CreateClient wraps that in LsHttpClient, and
 * CreateMsGraphClient wraps a CreateClient result in MsGraphHttpClient, which adds bearer tokens.
 * CreateWebProxy returns null in every case, and the section argument is passed along but never
 * used for logging.
 */
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.BaseClasses;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Ralvorix.Service.Utilities.HttpClient
{
    [System.CLSCompliant(false)]
    public class HttpClientFactory : IHttpClientFactory
    {
        public System.Net.Http.HttpClient CreateBaseClient(LogSection? section = null, System.Net.Http.HttpClientHandler? handler = null)
        {
            // A null handler falls back to the default handler of HttpClient.
            if (handler != null)
            {
                return new System.Net.Http.HttpClient(handler);
            }
            return new System.Net.Http.HttpClient();
        }
        public IHttpClient CreateClient(LogSection? section = null, HttpClientHandler? handler = null)
        {
            return new LsHttpClient(CreateBaseClient(section, handler));
        }

        public IHttpClient CreateMsGraphClient(Guid clientId, Guid tenantId, ConfidentialClientApplication confidentialClientApplication, ExchangeEnvironmentName exchangeEnvironmentName, string clientSecret = "", X509Certificate2? certificate = null, LogSection? section = null)
        {
            return new MsGraphHttpClient(CreateClient(section), clientId, tenantId, confidentialClientApplication, exchangeEnvironmentName, clientSecret, certificate,section);
        }
        public IWebProxy? CreateWebProxy(ClientProxySettings? clientProxySettings = null, LogSection? section = null)
        {
            return null;
        }
    }
}
