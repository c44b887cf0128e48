/*
 * One access point record attached to an asset through AssetID and keyed by SNMPCiscoAPID. It
 * stores a name, a location, two MAC addresses and a nullable client count, so an unknown count
 * stays distinct from zero.
 */
using System;

namespace Ralvorix.Service.Domain
{
    public class CiscoAccessPoint
    {
        public CiscoAccessPoint()
        {
        }

        public long SNMPCiscoAPID { get; set; }
        public int AssetID { get; set; }
        public string ApMacAddress { get; set; }
        public string ApName { get; set; }
        public string ApLocation { get; set; }
        public string EthernetMac { get; set; }
        public int? ClientCount { get; set; }

        public DateTime Lastchanged { get; set; }
    }
}
