using System;
using System.Net;
using System.Net.Sockets;

namespace Ralvorix.Service.Utilities.IpAddresses
{
    public class Ipv4AddressWrapper : NetIpAddressWrapper
    {
        public Ipv4AddressWrapper(IPAddress ip)
            : base(ip)
        {
            if (ip.AddressFamily != AddressFamily.InterNetwork)
            {
                throw new ArgumentException("Provided IP address is not an IPv4 address", "ip");
            }
        }

        /// <summary>
        /// For an input valid IPv4, convert the address to numeric it's positional value is "69.133.121.12"
        /// gets converted into 69133121012
        /// </summary>
        /// <returns></returns>
        public override long? ToNumeric()
        {
            byte[] bytes = _internalIp.GetAddressBytes();
            long result = 0;
            for (int i = 0; i < 4; i++)
            {
                result *= 1000;
                result += bytes[i];
            }
            return result;
        }

        /// <summary>Checks whether the IP address is in one of the private ranges
        ///     from http://en.wikipedia.org/wiki/Private_network
        ///     Private IPv4 address ranges
        /// 
        /// The Internet Assigned Numbers Authority (IANA) has reserved the following three blocks of the IP address space for private
        /// Internets:[16]
        /// 10.0.0.0 - 10.255.255.255 (Class A)
        /// 172.16.0.0 - 172.31.255.255 (Class B)
        /// 192.168.0.0 - 192.168.255.255 (Class C)
        /// Refer to RFC 1918 for full details on address allocation.
        /// 
        /// Most companies/organizations have the following subnet masks on their LANs and WANs.
        /// Subnet Mask 	        255.0.0.0 or /8 	255.255.0.0 or /16 	        255.255.255.0 or /24
        /// IP Address allowed 	0.0.0.0 - 255.255.255.255 	0.0.0.0 - 255.255.255.255 	0.0.0.0 - 255.255.255.255</summary>
        public override bool IsPrivate()
        {
            var bytes = _internalIp.GetAddressBytes();
            if (bytes[0] == 10)
            {
                return true;
            }

            if (bytes[0] == 192 && bytes[1] == 168)
            {
                return true;
            }

            if (bytes[0] == 172 && (bytes[1] & 0xF0) == 0x10)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check whether the IP address is loopback address or not.
        ///     From Wikipedia - 
        ///     Although only the address 127.0.0.1 is mandated for this purpose by the Internet Engineering Task Force (IETF),[2] it is customary
        ///     for the block 127.0.0.0/8 to be reserved as the loop-back network range in Internet Protocol version 4 (IPv4)
        ///     http://en.wikipedia.org/wiki/Loopback
        /// </summary>
        /// <returns>bool</returns>
        public override bool IsLoopback()
        {
            return _internalIp.GetAddressBytes()[0] == 127; // 127.x.x.x
        }

        /// <summary>
        /// Check whether the IP address is local loop (Link-Local) address or not.
        ///     From Wikipedia - 
        ///     http://en.wikipedia.org/wiki/Link-local_address
        /// </summary>
        /// <returns>bool</returns>
        public override bool IsLinkLocal()
        {
            byte[] bytes = _internalIp.GetAddressBytes();
            return bytes[0] == 169 && bytes[1] == 254;
        }
    }
}
