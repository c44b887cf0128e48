/*
 * Decorates another IHttpClient so that requests carry a bearer token from
 * ConfidentialClientApplication. Configuration calls are forwarded unchanged. Every Get, Post, Put
 * and Send first calls CheckAndSetAuthenticationHeader, which, under a lock, reuses the cached
 * AuthenticationResult while it has at least a minute left. Otherwise it fetches a new token
 * synchronously and sets it as the Authorization header of the wrapped client. The token is cached
 * per instance, so separate instances fetch separately, and disposing this instance disposes the
 * wrapped client.
 */
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.BaseClasses;
using Microsoft.Identity.Client;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
namespace Ralvorix.Service.Utilities.HttpClient
{
    public class MsGraphHttpClient : IHttpClient
    {
        private readonly IHttpClient _client;
        private readonly Guid _clientId;
        private readonly Guid _tenantId;
        private readonly string? _clientSecret;
        private readonly X509Certificate2? _certificate;
        private readonly LogSection _section;
        private readonly ConfidentialClientApplication _confidentialClientApplication;
        private readonly ExchangeEnvironmentName _exchangeEnvironmentName;
        /// <summary>
        /// Null until the first request, then replaced each time the cached token comes within a
        /// minute of expiry.
        /// </summary>
        private AuthenticationResult? _authenticationResult;
        /// <summary>
        /// Serializes the token check, so concurrent requests on one instance cause a single fetch
        /// rather than one each.
        /// </summary>
        private readonly object _authenticationGettingLock = new();

        [System.CLSCompliant(false)]
        public MsGraphHttpClient(IHttpClient client, Guid clientId, Guid tenantId, ConfidentialClientApplication confidentialClientApplication, ExchangeEnvironmentName exchangeEnvironmentName, string? clientSecret = "", X509Certificate2? certificate = null, LogSection? logSection = null)
        {
            _client = client;
            _clientId = clientId;
            _clientSecret = clientSecret;
            _certificate = certificate;
            _tenantId = tenantId;
            // Without a section, the token log lines go to SEC_CREDENTIALMANAGEMENT.
            _section = logSection ?? LogSection.SEC_CREDENTIALMANAGEMENT;
            _confidentialClientApplication = confidentialClientApplication;
            _exchangeEnvironmentName = exchangeEnvironmentName;
        }

        public IHttpClient AddAcceptHeader(string accept)
        {
            _client.AddAcceptHeader(accept);

            return this;
        }

        public IHttpClient AddHeader(string key, string value)
        {
            _client.AddHeader(key, value);

            return this;
        }

        /// <summary>
        /// A value set here stays only while the cached token is still valid; the next token fetch
        /// overwrites it with the bearer token.
        /// </summary>
        public IHttpClient SetAuthorization(string scheme, string parameter)
        {
            _client.SetAuthorization(scheme, parameter);

            return this;
        }

        public IHttpClient SetBaseAddress(string url)
        {
            _client.SetBaseAddress(url);
            return this;
        }

        public IHttpClient SetBaseAddress(Uri uri)
        {
            _client.SetBaseAddress(uri);
            return this;
        }

        public IHttpClient SetTimeOut(TimeSpan span)
        {
            _client.SetTimeOut(span);
            return this;
        }

        public HttpResponseMessage Get(string url)
        {
            CheckAndSetAuthenticationHeader();
            return _client.Get(url);
        }

        public HttpResponseMessage Get(Uri uri)
        {
            CheckAndSetAuthenticationHeader();
            return _client.Get(uri);
        }

        public Task<HttpResponseMessage> GetAsync(string url)
        {
            CheckAndSetAuthenticationHeader();
            return _client.GetAsync(url);
        }

        public Task<HttpResponseMessage> GetAsync(Uri uri)
        {
            CheckAndSetAuthenticationHeader();
            return _client.GetAsync(uri);
        }

        public Task<HttpResponseMessage> SendAsync(HttpRequestMessage message)
        {
            CheckAndSetAuthenticationHeader();
            return _client.SendAsync(message);
        }

        public Task<HttpResponseMessage> PostAsync(string url, HttpContent content)
        {
            CheckAndSetAuthenticationHeader();
            return _client.PostAsync(url, content);
        }

        public Task<HttpResponseMessage> PostAsync(Uri uri, HttpContent content)
        {
            CheckAndSetAuthenticationHeader();
            return _client.PostAsync(uri, content);
        }

        public Task<HttpResponseMessage> PutAsync(Uri uri, HttpContent content)
        {
            CheckAndSetAuthenticationHeader();
            return _client.PutAsync(uri, content);
        }

        /// <summary>
        /// The fetch blocks the calling thread, even from the async request methods, and runs
        /// inside the lock, so other requests on this instance wait for it. If the fetch throws,
        /// _authenticationResult keeps its old value and the exception reaches the caller of the
        /// request method.
        /// </summary>
        private void CheckAndSetAuthenticationHeader()
        {
            lock (_authenticationGettingLock)
            {
                if (IsValidAuthenticationResult())
                {
                    return;
                }

                Logger.LogSection(_section, LogLevel.Debug, $"{nameof(MsGraphHttpClient)}: Trying to get new token from the msgraph.");
                _authenticationResult = _confidentialClientApplication
                    .RetrieveAuthenticationTokenAsync(_clientId, _tenantId, _exchangeEnvironmentName, _clientSecret,
                        _certificate).GetAwaiter().GetResult();
                // Goes through this class's SetAuthorization into the wrapped client's default
                // headers, so the token is used for all following requests until it is replaced.
                SetAuthorization("Bearer", _authenticationResult.AccessToken);
            }
        }

        private bool IsValidAuthenticationResult()
        {
            // A null result makes the lifted comparison false, so a missing token counts as
            // invalid. A token expiring in 50 seconds is refetched, while one expiring in 90
            // seconds is reused.
            return _authenticationResult?.ExpiresOn >= DateTimeOffset.UtcNow.AddMinutes(1);
        }

        /// <summary>
        /// The wrapped client is released only on the disposing path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _client?.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
