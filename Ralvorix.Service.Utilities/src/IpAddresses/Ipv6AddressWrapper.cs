using System;
using System.Net;
using System.Net.Sockets;

namespace Ralvorix.Service.Utilities.IpAddresses
{
    public class Ipv6AddressWrapper : NetIpAddressWrapper
    {
        public Ipv6AddressWrapper(IPAddress ip)
            : base(ip)
        {
            // The base constructor has already rejected null, so reading AddressFamily here is
            // valid.
            if (ip.AddressFamily != AddressFamily.InterNetworkV6)
            {
                throw new ArgumentException("Provided IP address is not an IPv6 address", "ip");
            }
        }

        /// <summary>
        /// Not currently supported by IPv6.  It could be supported, but we lack the formula for doing it correctly.
        /// Pieces of data are organized differently, so we need to gather more data here in order to convert to numbers.
        /// I did find this article which may be useful: http://www.tcpipguide.com/free/t_IPv6GlobalUnicastAddressFormat-2.htm
        /// </summary>
        /// <returns></returns>
        public override long? ToNumeric()
        {
            // not currently supported by IPv6
            return default(long?);
        }

        /// <summary>
        /// Checks whether the IP address is in the private (unique local) range
        ///     from http://en.wikipedia.org/wiki/Private_network
        /// 
        /// The block fc00::/7 is reserved for private networks.
        /// </summary>
        public override bool IsPrivate()
        {
            // Mask  1111 1110 0000 0000 ... 0000 0000
            // Value 1111 1100 0000 0000 ... 0000 0000
            return (_internalIp.GetAddressBytes()[0] & 0xfe) == 0xfc;
        }

        /// <summary>
        /// Check whether the IP address is the IPv6 loopback address (::1) or not.
        ///     http://en.wikipedia.org/wiki/Loopback
        /// </summary>
        /// <returns>bool</returns>
        public override bool IsLoopback()
        {
            byte[] bytes = _internalIp.GetAddressBytes();
            // Every byte but the last must be zero and the last must be 1, which matches only ::1.
            for (int i = 0; i < bytes.Length - 1; i++)
            {
                if (bytes[i] != 0)
                {
                    return false;
                }
            }

            return bytes[bytes.Length - 1] == 1;
        }

        /// <summary>
        /// Check whether the IP address is linklocal or not.
        /// 
        ///     The link-local prefix is fe80::/10, (fe80 - febf)
        ///     http://en.wikipedia.org/wiki/Link-local_address
        ///     http://en.wikipedia.org/wiki/IPv6_address#Link-local_addresses_and_zone_indices
        /// </summary>
        public override bool IsLinkLocal()
        {
            // Mask  1111 1111 1100 0000 ... 0000 0000
            // Value 1111 1110 1000 0000 ... 0000 0000
            byte[] bytes = _internalIp.GetAddressBytes();
            // The top 10 bits must be 1111111010, so fe80 through febf match.
            return bytes[0] == 0xfe && (bytes[1] & 0xC0) == 0x80;
        }
    }
}
