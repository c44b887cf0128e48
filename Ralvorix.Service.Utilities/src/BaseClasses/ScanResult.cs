/*
 * ScanResultType defaults to Linux (0); the HttpProtocol members carry their protocol names as
 * Description text.
 */
using System.ComponentModel;

namespace Ralvorix.Service.Utilities.BaseClasses
{
    public enum ScanResultType
    {
        Linux = 0,
        Mac = 1,
        ScanComputerResult = 2
    }

    public enum HttpProtocol
    {
        Unknown = 0,
        [Description("HTTP")]
        HTTP = 1,
        [Description("HTTPS")]
        HTTPS = 2
    }
}
