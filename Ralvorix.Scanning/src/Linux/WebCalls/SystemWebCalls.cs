/*
 * Fetches a host's total memory over HTTP and hands the response text to the system parser. Any
 * failure along the way is logged and turned into a null return.
 */
using System;
using System.Net;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.IScanning.Linux.WebCalls;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Exceptions;

namespace Ralvorix.Scanning.Linux.WebCalls
{
    public class SystemWebCalls : ISystemWebCalls
    {
        private readonly ISystemParser _systemParser;

        public SystemWebCalls(ISystemParser systemParser)
        {
            _systemParser = systemParser;
        }

        public string GetTotalMemoryWithHostRrd(IDataSource dataSource)
        {
            try
            {
                // The cast throws InvalidCastException for any other IDataSource type; the catch
                // below turns that into a logged null return like any other failure.
                var deprecatedDataSource = (DeprecatedDataSource)dataSource;

                // UserName and the Sudo value are sent as network credentials. Proxy is set to
                // null so the request goes straight to the host rather than through the default
                // proxy.
                WebClient client = new WebClient
                {
                    Credentials = new NetworkCredential(deprecatedDataSource.UserName, deprecatedDataSource.Sudo),
                    Proxy = null
                };

                string result;
                // The using block disposes the client once the download finishes or throws.
                using (var webClient = client)
                {
                    result = webClient.DownloadString(@"http://" + deprecatedDataSource.ServerName + @":15003/api/memory");
                }

                // An empty or null response returns null without calling the parser.
                if (string.IsNullOrEmpty(result))
                {
                    return null;
                }

                return _systemParser.ParseTotalMemoryFromHostRrd(result);
            }
            catch (Exception exception)
            {
                // Only the innermost exception message is logged, at Medium level.
                Logger.LogSection(LogSection.LinuxScanning, LogLevel.Medium, exception.GetInnermostExceptionMessage());
                return null;
            }
        }
    }
}
