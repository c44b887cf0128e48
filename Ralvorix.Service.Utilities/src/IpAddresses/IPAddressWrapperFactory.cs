/*
 * Turns an address string or IPAddress into an IPv4 or IPv6 wrapper. Blank, unparsable, null or
 * other-family input yields null rather than an exception, so callers must check the result.
 */
using System.Net;
using System.Net.Sockets;

namespace Ralvorix.Service.Utilities.IpAddresses
{
    public static class IpAddressWrapperFactory
    {
        public static IIpAddressWrapper Build(string ip)
        {
            if (string.IsNullOrWhiteSpace(ip))
            {
                return null;
            }

            if (!IPAddress.TryParse(ip, out IPAddress internalIp))
            {
                return null;
            }

            return Build(internalIp);
        }

        public static IIpAddressWrapper Build(IPAddress ip)
        {
            if (ip == null)
            {
                return null;
            }

            switch (ip.AddressFamily)
            {
                case AddressFamily.InterNetwork:
                    return new Ipv4AddressWrapper(ip);
                case AddressFamily.InterNetworkV6:
                    return new Ipv6AddressWrapper(ip);
                default:
                    return null;
            }
        }
    }
}
