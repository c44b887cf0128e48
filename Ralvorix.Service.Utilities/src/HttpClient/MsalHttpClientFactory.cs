/*
 * Lets MSAL take its HttpClient from the application's IHttpClientFactory, so token requests are
 * created the same way as other traffic, including any proxy. GetHttpClient passes neither a log
 * section nor a handler.
 */
using Microsoft.Identity.Client;
using System.Net.Http;

namespace Ralvorix.Service.Utilities.HttpClient
{
    public class MsalHttpClientFactory : IMsalHttpClientFactory
    {
        private readonly IHttpClientFactory _httpClientFactory;

        public MsalHttpClientFactory(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
        }
        public System.Net.Http.HttpClient GetHttpClient()
        {
            return _httpClientFactory.CreateBaseClient();
        }
    }
}
