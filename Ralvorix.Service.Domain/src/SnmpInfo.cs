/*
 * Describes one network interface of an asset as seen over SNMP, with identifying text, numeric
 * settings held as nullable decimals, addresses, status codes and a Lastchanged time.
 */
using System;

namespace Ralvorix.Service.Domain
{
    public class SnmpInfo
    {
        public SnmpInfo()
        {
        }

        public Int64 SnmpInfoID { get; set; }
        public Int32 AssetID { get; set; }
        /// <summary>
        /// Nullable here, unlike the non-nullable IfIndex in SnmpArp.
        /// </summary>
        public Int32? IfIndex { get; set; }
        public String IfDescription { get; set; }
        public Decimal? IfType { get; set; }
        public Decimal? IfMtu { get; set; }
        public Decimal? IfSpeed { get; set; }
        public String IfIpAddress { get; set; }
        public String IfMask { get; set; }
        public String IfMacaddress { get; set; }
        public Int32? IfAdminstatus { get; set; }
        public Int32? IfOperstatus { get; set; }
        public DateTime Lastchanged { get; set; }
        /// <summary>
        /// A plain bool, so an unset value reads as false rather than as missing.
        /// </summary>
        public Boolean Uplink { get; set; }
        public String Portname { get; set; }
        public String Vlan { get; set; }
        public String IfName { get; set; }
        public String IfAlias { get; set; }
        public String DefaultGateway { get; set; }
    }
}
