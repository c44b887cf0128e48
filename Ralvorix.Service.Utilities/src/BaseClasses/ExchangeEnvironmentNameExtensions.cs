/*
 * Maps an ExchangeEnvironmentName to its Microsoft Graph base address and its sign-in host, as
 * extension methods on the enum.
 */
namespace Ralvorix.Service.Utilities.BaseClasses
{
    public static class ExchangeEnvironmentNameExtensions
    {
        public static string GetMsGraphUrl(this ExchangeEnvironmentName exchangeEnvironmentName)
        {
            string str;
            switch (exchangeEnvironmentName)
            {
                case ExchangeEnvironmentName.O365USGovDoD:
                    // Returned addresses carry no trailing slash and no path.
                    str = "https://dod-graph.microsoft.us";
                    break;

                case ExchangeEnvironmentName.O365USGovGCCHigh:
                    str = "https://graph.microsoft.us";
                    break;

                case ExchangeEnvironmentName.O365China:
                    str = "https://microsoftgraph.chinacloudapi.cn";
                    break;

                // Any value not listed, including a number cast to the enum that names no member,
                // falls back to the global Graph endpoint.
                default:
                    str = "https://graph.microsoft.com";
                    break;
            }
            return str;
        }

        public static string GetMsGraphLoginUrl(this ExchangeEnvironmentName exchangeEnvironmentName)
        {
            string str;
            switch (exchangeEnvironmentName)
            {
                // DoD and GCC High share one sign-in host even though their Graph hosts differ.
                case ExchangeEnvironmentName.O365USGovDoD:
                case ExchangeEnvironmentName.O365USGovGCCHigh:
                    str = "https://login.microsoftonline.us";
                    break;

                case ExchangeEnvironmentName.O365China:
                    str = "https://login.chinacloudapi.cn";
                    break;

                default:
                    str = "https://login.microsoftonline.com";
                    break;
            }
            return str;
        }
    }
}
