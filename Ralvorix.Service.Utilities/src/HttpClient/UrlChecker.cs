/*
 * Tests whether a URL answers a GET within 30 seconds, using a client from the injected factory so
 * that any proxy configured there applies. Any response counts as reachable. A timeout, a
 * connection failure or a malformed URL is caught, logged as an error with its innermost message
 * and reported as false.
 */
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Exceptions;

namespace Ralvorix.Service.Utilities.HttpClient
{
    public class UrlChecker : IUrlChecker
    {
        private readonly IHttpClientFactory _httpClientFactory;

        public UrlChecker(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
        }

        public async Task<bool> IsUrlReachable(LogSection section, string url, string callingClass)
        {
            try
            {
                using IHttpClient client = _httpClientFactory.CreateClient(section).SetTimeOut(TimeSpan.FromSeconds(30));
                using HttpRequestMessage message = new();
                message.Method = HttpMethod.Get;
                // new Uri throws for a relative or malformed URL, and the catch below turns that
                // into false.
                message.RequestUri = new Uri(url);
                using System.Net.Http.HttpResponseMessage? response = await client.SendAsync(message);
                // Status codes are not checked, so a 404 or 500 response still counts as
                // reachable.
                if (response != null)
                {
                    Logger.LogSection(section, LogLevel.Debug, $"{callingClass}: Urlchecker says this url is reachable: {url}");
                    return true;
                }
                Logger.LogSection(section, LogLevel.Debug, $"{callingClass}: Urlchecker says this url is NOT reachable: {url}");
                return false;
            }
            catch (Exception ex)
            {
                Logger.LogSection(section, LogLevel.Error, $"{callingClass}: Urlchecker says url is NOT reachable. CRASHED: {ex.GetInnermostExceptionMessage()}");
            }

            return false;
        }
    }
}
