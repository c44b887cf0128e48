/*
 * One wireless client seen on an asset, keyed by SNMPCiscoWirelessClientID and tied to its access
 * point by ApMacAddress. It records SSID, radio type, authentication mode, IPv4 and IPv6 addresses
 * and the user name.
 */
using System;

namespace Ralvorix.Service.Domain
{
    public class CiscoWirelessClient
    {
        public CiscoWirelessClient()
        {
        }

        public long SNMPCiscoWirelessClientID { get; set; }
        public int AssetID { get; set; }
        public string ApMacAddress { get; set; }
        public string ClientMacAddress { get; set; }
        public string Ssid { get; set; }
        public string RadioType { get; set; }
        public string Status { get; set; }
        public string AuthMode { get; set; }
        public string IpAddress { get; set; }
        public string Ipv6Address { get; set; }
        public string ApName { get; set; }
        public string ApLocation { get; set; }
        public string Username { get; set; }
        public int? Channel { get; set; }
        /// <summary>
        /// Uptime is kept as text rather than a duration, and Channel is nullable, so a missing
        /// channel differs from channel 0.
        /// </summary>
        public string Uptime { get; set; }

        public DateTime Lastchanged { get; set; }
    }
}
