/*
 * Wraps a System.Net.Http.HttpClient behind IHttpClient. The setters change the wrapped client's
 * default headers, base address or timeout and return this, so calls can be chained. The request
 * methods forward straight to the wrapped client, and Get blocks on the matching GetAsync. Headers
 * set here are defaults, so they go with every later request made through the same instance.
 */
using Ralvorix.Service.Utilities.Exceptions;
using System.Net.Http.Headers;

namespace Ralvorix.Service.Utilities.HttpClient
{
    public class LsHttpClient : IHttpClient
    {
        private readonly System.Net.Http.HttpClient _client;

        /// <summary>
        /// The wrapped client is owned by this instance, since Dispose disposes it.
        /// </summary>
        public LsHttpClient(System.Net.Http.HttpClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Replaces any earlier Authorization value, whereas AddHeader and AddAcceptHeader append
        /// to what is already there.
        /// </summary>
        public IHttpClient SetAuthorization(string scheme, string parameter)
        {
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(scheme, parameter);

            return this;
        }

        public IHttpClient AddAcceptHeader(string accept)
        {
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(accept));

            return this;
        }

        public IHttpClient AddHeader(string key, string value)
        {
            _client.DefaultRequestHeaders.Add(key, value);

            return this;
        }

        public IHttpClient SetBaseAddress(string url)
        {
            Uri uri = GetValidUri(GetUrlWithoutInvalidEnding(url));
            return SetBaseAddress(uri);
        }

        public IHttpClient SetBaseAddress(Uri uri)
        {
            _client.BaseAddress = uri;

            return this;
        }

        /// <summary>
        /// HttpClient rejects changes to Timeout and BaseAddress once it has sent a request, so the
        /// setters must be called before the first request.
        /// </summary>
        public IHttpClient SetTimeOut(TimeSpan span)
        {
            _client.Timeout = span;

            return this;
        }

        public Task<System.Net.Http.HttpResponseMessage> SendAsync(HttpRequestMessage message)
        {
            return _client.SendAsync(message);
        }

        /// <summary>
        /// Blocks the calling thread until the response arrives.
        /// </summary>
        public System.Net.Http.HttpResponseMessage Get(Uri uri) => GetAsync(uri).GetAwaiter().GetResult();

        public System.Net.Http.HttpResponseMessage Get(string url) => GetAsync(url).GetAwaiter().GetResult();

        public Task<System.Net.Http.HttpResponseMessage> GetAsync(string url) => _client.GetAsync(url);

        public Task<System.Net.Http.HttpResponseMessage> GetAsync(Uri uri) => _client.GetAsync(uri);

        public Task<System.Net.Http.HttpResponseMessage> PostAsync(string url, HttpContent content) => _client.PostAsync(url, content);

        public Task<System.Net.Http.HttpResponseMessage> PostAsync(Uri uri, HttpContent content) => _client.PostAsync(uri, content);

        public Task<System.Net.Http.HttpResponseMessage> PutAsync(Uri uri, HttpContent content) => _client.PutAsync(uri, content);

        public void Dispose()
        {
            _client?.Dispose();
            GC.SuppressFinalize(this);
        }
        private static Uri GetValidUri(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri? uri))
            {
                throw new CredentialCheckException("api base uri is not in a valid uri format", CredentialCheckResult.InvalidApiUrl);
            }

            return uri;
        }

        private static string GetUrlWithoutInvalidEnding(string url)
        {
            // The trailing slash matters when relative paths are resolved against the base
            // address: without it, the last segment of the base would be replaced instead of
            // extended.
            return url.TrimEnd('/') + "/";
        }
    }
}
