/*
 * Prefixes a scheme onto URLs that lack one.
 */
using System;

namespace Ralvorix.Service.Utilities.URI
{
    public static class UriHelper
    {
        public static string SetValidProtocolToUrl(string url, bool useHttp = true)
        {
            // Null, empty or whitespace input is returned as given, without trimming.
            if (string.IsNullOrWhiteSpace(url))
            {
                return url;
            }

            url = url.Trim();

            var https = url.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase);
            var http = url.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase);

            if (!https && !http)
            {
                url = (useHttp ? "http://" : "https://") + url;
            }

            return url;
        }
    }
}
