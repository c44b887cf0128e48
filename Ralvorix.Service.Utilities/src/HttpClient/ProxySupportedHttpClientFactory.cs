/*
 * Creates HTTP clients that go through a proxy when the settings provider returns proxy settings,
 * and without one otherwise. CreateBaseClient asks the provider on every call. It then either
 * builds or adapts a handler whose Proxy comes from CreateWebProxy, or falls back to a plain
 * client. CreateClient and CreateMsGraphClient layer LsHttpClient and MsGraphHttpClient over that
 * client. Logging happens only when a section is given.
 */
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.URI;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;

namespace Ralvorix.Service.Utilities.HttpClient
{
    [System.CLSCompliant(false)]
    public class ProxySupportedHttpClientFactory : IHttpClientFactory
    {
        private readonly IClientProxySettingsProvider _clientProxySettingsProvider;
        /// <summary>
        /// Passed to UriHelper.SetValidProtocolToUrl when a proxy is built, so a change affects
        /// only proxies created afterwards.
        /// </summary>
        private bool _useHttp = true;

        public ProxySupportedHttpClientFactory(IClientProxySettingsProvider clientProxySettingsProvider)
        {
            _clientProxySettingsProvider = clientProxySettingsProvider ?? throw new ArgumentNullException(nameof(clientProxySettingsProvider));
        }

        public bool UseHttp
        {
            get => _useHttp;
            set => _useHttp = value;
        }

        public System.Net.Http.HttpClient CreateBaseClient(LogSection? section = null, HttpClientHandler? handler = null)
        {
            ClientProxySettings? clientProxySettings = _clientProxySettingsProvider.GetClientProxySettings();
            if (clientProxySettings != null)
            {
                if (section.HasValue)
                {
                    Logger.LogSection(section.Value, LogLevel.Debug, "Using proxy for webrequest.");
                }
                // The true argument makes the client dispose the handler along with itself,
                // including a handler the caller passed in.
                return new System.Net.Http.HttpClient(GetHandlerWithProxy(clientProxySettings, section, handler), true);
            }

            if (section.HasValue)
            {
                Logger.LogSection(section.Value, LogLevel.Debug, "Not using proxy for webrequest.");
            }

            if(handler != null)
            {
                // The one-argument constructor also disposes the handler together with the client.
                return new System.Net.Http.HttpClient(handler);
            }

            return new System.Net.Http.HttpClient();
        }

        public IHttpClient CreateClient(LogSection? section = null, HttpClientHandler? handler = null)
        {
            return new LsHttpClient(CreateBaseClient(section, handler));
        }

        [System.CLSCompliant(false)]
        public IHttpClient CreateMsGraphClient(Guid clientId, Guid tenantId, ConfidentialClientApplication confidentialClientApplication, ExchangeEnvironmentName exchangeEnvironmentName, string? clientSecret = "", X509Certificate2? certificate = null, LogSection? section = null)
        {
            return new MsGraphHttpClient(CreateClient(section), clientId, tenantId, confidentialClientApplication, exchangeEnvironmentName, clientSecret, certificate, section);
        }

        /// <summary>
        /// A caller's handler is changed in place, and any Proxy it already had is overwritten.
        /// </summary>
        private HttpMessageHandler GetHandlerWithProxy(ClientProxySettings clientProxySettings, LogSection? section, System.Net.Http.HttpClientHandler? handler)
        {
            if (handler == null)
            {
                return new HttpClientHandler
                {
                    Proxy = CreateWebProxy(clientProxySettings, section)
                };
            }

            handler.Proxy = CreateWebProxy(clientProxySettings, section);
            return handler;
        }
        public IWebProxy? CreateWebProxy(ClientProxySettings? clientProxySettings = null, LogSection? section = null)
        {
            // CreateBaseClient always passes settings, so the provider is queried here only for
            // outside callers that pass none.
            clientProxySettings ??= _clientProxySettingsProvider.GetClientProxySettings();

            if (clientProxySettings == null)
            {
                if (section.HasValue)
                {
                    Logger.LogSection(section.Value, LogLevel.Debug, "Not using proxy for webrequest.");
                }
                return null;
            }

            if (section.HasValue)
            {
                Logger.LogSection(section.Value, LogLevel.Debug, "Using proxy for webrequest.");
            }

            // The port is appended to the normalized URL, so with Port 8080 the address is that
            // URL followed by ":8080". A Url that already carries a port or a path therefore does
            // not yield the intended address.
            string url = UriHelper.SetValidProtocolToUrl(clientProxySettings.Url, UseHttp);

            // BypassProxyOnLocal false sends local addresses through the proxy as well, and
            // credentials come only from the settings, never from the logged-on user.
            return new WebProxy
            {
                Address = new Uri($"{url}:{clientProxySettings.Port}"),
                BypassProxyOnLocal = false,
                UseDefaultCredentials = false,
                Credentials = clientProxySettings.Credential
            };

        }
    }
}
