using Ralvorix.Service.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Ralvorix.Service.Utilities.IpAddresses
{
    public static class IpTools
    {
        /// <summary>
        /// For an input valid IPv4, convert the address to numeric it's positional value is "69.133.121.12"
        /// gets converted into 69133121012
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        public static long? IPtoIPnumeric(string ipAddress) => IpAddressWrapperFactory.Build(ipAddress)?.ToNumeric();

        /// <summary>
        /// Checks whether the IP address is in one of the private ranges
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
        /// IP Address allowed 	0.0.0.0 - 255.255.255.255 	0.0.0.0 - 255.255.255.255 	0.0.0.0 - 255.255.255.255
        /// </summary>
        /// <param name="ipAddress">time permitting should be a value type, but this works for now.</param>
        public static bool IsPublicIp(string ipAddress)
        {
            // Blank or invalid input counts as neither public nor private.
            if (string.IsNullOrWhiteSpace(ipAddress))
            {
                return false;
            }

            IIpAddressWrapper ip = IpAddressWrapperFactory.Build(ipAddress);
            // Only a private-range test: loopback and link-local addresses count as public here.
            return ip != null && !ip.IsPrivate();
        }

        /// <summary>
        /// Checks whether the IP address is in one of the private ranges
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
        /// IP Address allowed 	0.0.0.0 - 255.255.255.255 	0.0.0.0 - 255.255.255.255 	0.0.0.0 - 255.255.255.255
        /// </summary>
        /// <param name="ipAddress">time permitting should be a value type, but this works for now.</param>
        public static bool IsPrivateIp(string ipAddress)
        {

            if (string.IsNullOrWhiteSpace(ipAddress))
            {
                return false;
            }

            IIpAddressWrapper ip = IpAddressWrapperFactory.Build(ipAddress);
            return ip != null && ip.IsPrivate();
        }

        /// <summary>
        /// Check whether the IP address is loopback address or not.
        ///     From Wikipedia - 
        ///     Although only the address 127.0.0.1 is mandated for this purpose by the Internet Engineering Task Force (IETF),[2] it is customary
        ///     for the block 127.0.0.0/8 to be reserved as the loop-back network range in Internet Protocol version 4 (IPv4)
        ///     http://en.wikipedia.org/wiki/Loopback
        /// </summary>
        /// <param name="ipAddress">ip to check should be a value type, but this works for now.</param>
        /// <returns>bool</returns>
        public static bool IsLoopBack(string ipAddress)
        {
            IIpAddressWrapper ip = IpAddressWrapperFactory.Build(ipAddress);
            if (ip == null)
            {
                return false;
            }

            return ip.IsLoopback();
        }

        /// <summary>
        /// Check whether the IP address is local loop (Link-Local) address or not.
        ///     From Wikipedia - 
        ///     http://en.wikipedia.org/wiki/Link-local_address
        /// </summary>
        /// <param name="ipAddress">ip to check should be a value type, but this works for now.</param>
        /// <returns>bool</returns>
        public static bool IsLinkLocal(string ipAddress)
        {
            IIpAddressWrapper ip = IpAddressWrapperFactory.Build(ipAddress);
            if (ip == null)
            {
                return false;
            }

            return ip.IsLinkLocal();
        }

        /// <summary>
        /// Whether the address lies in the carrier-grade NAT range 100.64.0.0/10 (RFC 6598).
        /// </summary>
        public static bool IsCgnat(string ipAddress)
        {
            return IsIPv4Address(ipAddress) && (IpAddressToNumber(ipAddress) & 0xFFC00000) == 0x64400000;
        }

        /// <summary>
        /// Focuses only on whether the address is an IPv4 address
        /// http://stackoverflow.com/questions/1906763/detect-whether-a-string-is-an-ip-address-or-a-hostname
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns>bool</returns>
        public static bool IsIPv4Address(string ipAddress)
        {
            // The parse result is ignored; on failure ip stays null and the comparison yields
            // false.
            IPAddress.TryParse(ipAddress, out IPAddress ip);
            return ip?.AddressFamily == AddressFamily.InterNetwork;
        }

        /// <summary>
        /// Focuses only on whether the address is an IPv6 address
        /// http://stackoverflow.com/questions/1906763/detect-whether-a-string-is-an-ip-address-or-a-hostname
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns>bool</returns>
        public static bool IsIPv6Address(string ipAddress)
        {
            IPAddress.TryParse(ipAddress, out IPAddress ip);
            return ip?.AddressFamily == AddressFamily.InterNetworkV6;
        }

        /// <summary>
        /// Checks the first connected IP address of the machine without using DNS.
        /// http://stackoverflow.com/questions/1065376/how-do-i-get-the-local-ip-address-for-a-c-sharp-console-app
        /// </summary>
        /// <returns></returns>
        public static string GetLocalIPv4Address()
        {
            string ip = string.Empty;
            // A UDP Connect sends no packets; it only makes the OS choose the outgoing interface,
            // whose address is then read.
            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP))
            {
                socket.Connect("10.0.2.4", 65530);
                if (socket.LocalEndPoint is IPEndPoint endPoint)
                {
                    ip = endPoint.Address.ToString();
                }
            }
            return ip;
        }

        /// <summary>
        /// converts an IPv4 address to a number
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        public static uint IpAddressToNumber(string ipAddress)
        {
            if (string.IsNullOrWhiteSpace(ipAddress))
            {
                return 0;
            }

            uint ipnum = 0;

            // No part count check: "1.2.3" gives 0x010203, and with more than four parts the early
            // bytes shift out of the uint.
            string[] parts = ipAddress.Split('.');
            foreach (string part in parts)
            {
                if (byte.TryParse(part, out byte parseResult))
                {
                    ipnum <<= 8;
                    ipnum |= parseResult;
                    continue;
                }
                else
                {
                    return 0;
                }
            }

            return ipnum;
        }

        public static uint IPAddressToNumber(this string ipAddress) => IpAddressToNumber(ipAddress);

        public static uint IPAddressToNumber(this IPAddress ipAddress) => IpAddressToNumber(ipAddress.ToString());

        /// <summary>
        /// checks to see whether an ip address is between 2 other ip addresses
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="ipStart"></param>
        /// <param name="ipEnd"></param>
        /// <returns></returns>
        public static bool IsIpInIpRange(string ipAddress, string ipStart, string ipEnd)
        {
            // An unparsable bound becomes 0, so a bad start accepts everything up to the end.
            uint address = IpAddressToNumber(ipAddress);
            return IpAddressToNumber(ipStart) <= address && address <= IpAddressToNumber(ipEnd);
        }

        /// <summary>
        /// checks if an ip is a broadcast address, network address or a link-local address
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static bool IpNotReserved(string ip)
        {
            // Public here already excludes RFC 1918 ranges; loopback and link-local are removed
            // separately.
            bool isPublic = IsPublicIp(ip);
            bool isLocalLoop = IsLinkLocal(ip);
            bool isLoopBack = IsLoopBack(ip);

            return isPublic && !isLocalLoop && !isLoopBack;
        }

        /// <summary>
        /// Get the broadcast address given an IP and an associated subnet.
        /// </summary>
        /// <example>
        /// Accepts anything that looks like an IP whether it is or not.
        /// (Cereal.ip.ipAddress, Cereal.ip.subnet)
        /// OR (x.x.x.x/xx) OR  supports formatting of hex in network-ness FFFF.FFFF.FFFF.0000
        /// </example>
        /// <param name="ip"></param>
        /// <param name="subnet"></param>
        /// <returns></returns>
        public static IPAddress GetBroadcastAddress(string ip, string subnet)
        {
            try
            {
                //if there's no subnet input and the value of the ip has a "/" in it, it needs to be broken up appropriately.
                if (string.IsNullOrWhiteSpace(subnet) && ip.Contains("/"))
                {
                    string[] splitWhen = ip.Split('/');
                    ip = splitWhen[0];
                    subnet = splitWhen[1];
                }

                IPAddress subnetMask = null;

                IPAddress address;
                if (!IPAddress.TryParse(ip, out address))
                {
                    return null;
                }

                // Loopback and these IPv6 kinds have no meaningful broadcast, so null is returned.
                if (address.IsIPv6LinkLocal
                    || address.IsIPv6Multicast
                    || address.IsIPv6SiteLocal
                    || address.IsIPv6Teredo
                    || (address.AddressFamily == AddressFamily.InterNetwork && address.GetAddressBytes()[0] == 0x7f))
                {
                    return null;
                }

                // If there's no subnet input pass back the subnetted subnetMask value.  It assumes we are doing an AND against absolutely everything.
                if (string.IsNullOrWhiteSpace(subnet))
                {
                    if (address.AddressFamily != AddressFamily.InterNetwork) //subnetMask *only* works on x.x.x.x address values
                    {
                        return null;
                    }

                    subnetMask = new IPAddress(0xFFFFFF); //no need for more specificity
                }

                // Each step runs only while subnetMask is still null: prefix length, then hex,
                // then dotted text.
                subnetMask = ConvertPrefixLengthToMask(subnet, subnetMask, address);

                ConvertHexStringSubnetToIp(ref subnet, ref subnetMask, address);

                // If nothing matched, the subnet must parse as a plain address.
                if (null == subnetMask && !IPAddress.TryParse(subnet, out subnetMask))
                {
                    return null;
                }

                // An address and mask of different families give null here.
                return CalculateBroadcastAddress(subnetMask, address);
            }
            catch (Exception ex)
            {
                Logger.DBG(ex, "there was an exception in GetBroadCastAddress for: " + ip + " with subnet: " + subnet);
                return null;
            }
        }

        /// <summary>
        /// Does a conversion from numbers like 8, 16, 24 to subnets
        /// </summary>
        /// <param name="subnet"></param>
        /// <param name="subnetMask"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        private static IPAddress ConvertPrefixLengthToMask(string subnet, IPAddress subnetMask, IPAddress address)
        {
            IPAddress ipAddress = subnetMask;
            //support 0.0.0.0 and 0.255.255.255 as subnets for test
            if (null == ipAddress && int.TryParse(subnet, out int result))
            {
                byte[] subbytes = address.GetAddressBytes();
                int o = result;
                // For prefix 20 on IPv4: 0xFF>>20 is 0, so ~0 gives 255, twice; then 0xFF>>4 gives
                // 15, so ~15 gives 240; the last byte is 0; result 255.255.240.0.
                for (int i = 0; i < subbytes.Length; i++)
                {
                    byte val = 0xFF;
                    // A shift of 8 or more gives 0, so the whole byte is set in the mask.
                    val >>= Math.Min(o, 8);
                    o = o <= 8 ? 0 : o - 8;
                    subbytes[i] = (byte)~val;
                }
                ipAddress = new IPAddress(subbytes);
            }

            return ipAddress;
        }

        /// <summary>
        /// Convert hex strings like FF.FF.FF or FFFFFF to subnet strings like 255.255.255.0
        /// </summary>
        /// <param name="subnet"></param>
        /// <param name="subnetMask"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        private static void ConvertHexStringSubnetToIp(ref string subnet, ref IPAddress subnetMask, IPAddress address)
        {
            if (null == subnetMask)
            {   //hex string to network conversion
                byte[] out_subnetBytes = address.GetAddressBytes();
                if (subnet.StartsWith("0x") || subnet.StartsWith("0X"))
                {
                    subnet = subnet.Substring(2);
                }

                // Needs exactly two hex digits per address byte, e.g. 8 for IPv4; dots are not
                // stripped.
                if (subnet.Length == (out_subnetBytes.Length * 2))
                {
                    if (subnet.All(x => char.IsDigit(x) || (char.ToUpperInvariant(x) >= 'A' && char.ToUpperInvariant(x) <= 'F')))
                    {
                        for (int i = 0; i < out_subnetBytes.Length; i++)
                        {
                            out_subnetBytes[i] = byte.Parse(subnet.Substring(i * 2, 2), NumberStyles.HexNumber);
                        }

                        subnetMask = new IPAddress(out_subnetBytes);
                    }
                }
            }
        }

        /// <summary>
        /// Calculate the broadcast or network address from the subnet value
        /// </summary>
        /// <param name="subnetMask"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        private static IPAddress CalculateBroadcastAddress(IPAddress subnetMask, IPAddress address)
        {
            byte[] addressBytes = address.GetAddressBytes();
            byte[] maskBytes = subnetMask.GetAddressBytes();

            if (addressBytes.Length != maskBytes.Length)
            {
                return null;
            }

            for (int i = 0; i < addressBytes.Length; i++)
            {
                addressBytes[i] = (byte)(addressBytes[i] | ~(maskBytes[i]));
            }

            return new IPAddress(addressBytes);
        }

        /// <summary>
        /// Gives back an IP based entirely on the host name.
        /// </summary>
        /// <param name="hostname"></param>
        /// <returns></returns>
        public static string GetIpAddress(string hostname)
        {
            string ipAddress = string.Empty;
            try
            {
                // Throws for null or unknown names; the catch turns that into an empty string.
                IPAddress[] addresslist = Dns.GetHostAddresses(hostname);

                if (addresslist.Length != 0)
                {
                    foreach (IPAddress address in addresslist)
                    {
                        // Only IPv4 is returned, because every IPv6 address is skipped.
                        if (!address.IsIPv6LinkLocal && address.AddressFamily != AddressFamily.InterNetworkV6)
                        {
                            ipAddress = address.ToString();
                            break;
                        }
                    }
                }
                else
                {
                    ipAddress = string.Empty;
                }
            }
            catch
            {
                ipAddress = string.Empty;
            }
            return ipAddress;
        }

        /// <summary>
        /// Gives back an IP for the hostname using either fqdn or asset name as hostname
        /// </summary>
        /// <param name="fqdn"></param>
        /// <param name="assetName"></param>
        /// <returns></returns>
        public static string GetIpAddressForFqdnOrHostName(string fqdn, string assetName)
        {
            if (string.IsNullOrWhiteSpace(fqdn) && string.IsNullOrWhiteSpace(assetName))
            {
                return string.Empty;
            }

            try
            {
                // fqdn wins when present; the asset name is used only when fqdn is blank.
                List<IPAddress> addresslist = !string.IsNullOrWhiteSpace(fqdn) ? Dns.GetHostAddresses(fqdn).ToList() : Dns.GetHostAddresses(assetName).ToList();

                if (addresslist.Count > 0)
                {
                    foreach (IPAddress address in addresslist)
                    {
                        if (!address.IsIPv6LinkLocal && address.AddressFamily != AddressFamily.InterNetworkV6)
                        {
                            return address.ToString();
                        }
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
            catch
            {
                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Will get an IPAddress from host name instead of a string
        /// Mostly for use with IpManagementChecking due do needing to check if IPv4 address
        /// </summary>
        /// <param name="hostname"></param>
        /// <returns></returns>
        public static IPAddress GetIpAddressFromHostName(string hostname)
        {
            if (!string.IsNullOrWhiteSpace(hostname))
            {
                try
                {
                    IPAddress[] addresses = Dns.GetHostAddresses(hostname);

                    if (addresses.Length != 0)
                    {
                        // Prefers IPv4 among several results, else falls back to the first
                        // address.
                        IPAddress ipAddress = addresses.Length == 1 ? addresses[0] : addresses.FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0];
                        return ipAddress;
                    }
                }
                catch (Exception)
                {
                    // If the hostname is not resolvable that means it was an IP or otherwise probably resolvable
                }
            }

            return null;
        }

        /// <summary>
        /// This will get a string representing the DNS hostname
        /// with the name of the serverName parameter being asserted
        /// that it is NOT that value, this is to call out the difference
        /// with a good host name, vs a string resulting from the same hostname as the serverNameParameter
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        public static string GetDnsNameForIpAddressExcludeScanServerName(string ipAddress, string serverName = "")
        {
            string returnVal = string.Empty;
            try
            {
                // Invalid input throws and yields an empty string through the catch.
                IPAddress localOutput = IPAddress.Parse(ipAddress);
                IPHostEntry hostEntry = Dns.GetHostEntry(localOutput);

                // A reverse lookup that just echoes the address, or names the given server, counts
                // as no name.
                if (!string.Equals(hostEntry.HostName, localOutput.ToString(), StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(hostEntry.HostName, serverName, StringComparison.InvariantCultureIgnoreCase) &&
                    !hostEntry.HostName.StartsWith(serverName + ".", StringComparison.InvariantCultureIgnoreCase))
                {
                    returnVal = hostEntry.HostName;
                }
            }
            catch
            {
                returnVal = string.Empty;
            }

            return returnVal;
        }

        /// <summary>
        /// Attempts to retrieve a list of local IP addresses based on DNS name
        /// </summary>
        /// <returns></returns>
        public static List<string> GetLocalIPAddresses()
        {
            List<string> ips = new List<string>();
            IPHostEntry host;
            // Only IPv4 addresses are kept; DNS errors are not caught.
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    ips.Add(ip.ToString());
                }
            }

            return ips;
        }
    }
}
