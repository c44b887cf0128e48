/*
 * One ARP row for an asset: interface index, IP and MAC address, an optional ARP type and the time
 * it last changed.
 */
using System;

namespace Ralvorix.Service.Domain
{
    public class SnmpArp
    {
        public SnmpArp()
        {
        }

        public Int64 SNMPArpID { get; set; }
        public Int32 AssetID { get; set; }
        public Int32 IfIndex { get; set; }
        public String IpAddress { get; set; }
        public String MacAddress { get; set; }
        public Int32? ArpType { get; set; }
        public DateTime Lastchanged { get; set; }
    }
}
