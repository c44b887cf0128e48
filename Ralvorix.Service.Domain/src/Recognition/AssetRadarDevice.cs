/*
 * Describes a network device found by radar scanning: its addresses, manufacturer, scan server,
 * first and last seen times, packet count and network details. The constructors set the address,
 * manufacturer and scan server strings to empty, the packet count to 0 and LastSeen to a given
 * time, and ToString writes the main fields into one line.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.Recognition
{
    public class AssetRadarDevice
    {
        /// <summary>
        /// Without an argument, LastSeen takes the local DateTime.Now.
        /// </summary>
        public AssetRadarDevice() : this(DateTime.Now)
        {
        }

        public string MacAddress { get; set; } = string.Empty;

        public AssetRadarDevice(DateTime _dateTimeDB) 
        {
            MacAddress = string.Empty;
            Ipv4Address = string.Empty;
            Ipv6Address = string.Empty;
            Manufacturer = string.Empty;
            ScanServer = string.Empty;
            PacketsRetrieved = 0;
            LastSeen = _dateTimeDB;
        }

        public int DeviceId { get; set; }

        public string Ipv4Address { get; set; }

        public string Ipv6Address { get; set; }

        public string Manufacturer { get; set; }

        public string ScanServer { get; set; }

        /// <summary>
        /// Marked as computed by the database, so the entity mapping does not write FirstSeen and
        /// its value comes from the database.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public DateTime FirstSeen { get; set; }

        public DateTime LastSeen { get; set; }

        /// <summary>
        /// DeviceName, DomainName, IpSubnet, DefaultGateway, PingTtl and Rtt are not set by the
        /// constructors and stay null until assigned.
        /// </summary>
        public string DeviceName { get; set; }

        public string DomainName { get; set; }

        public string IpSubnet { get; set; }

        public string DefaultGateway { get; set; }

        public int CaptureProtocol { get; set; }

        public long PacketsRetrieved { get; set; }

        public string PingTtl { get; set; }

        public string Rtt { get; set; }

        public bool IsDirty { get; set; }

        public bool DetectedDuringFreshInstall { get; set; }

        public override string ToString()
        {
            // Dates are formatted with the invariant culture, so the text does not change with the
            // machine's locale.
            return "MacAddress: " + MacAddress + ", Ipv4 addr:" + Ipv4Address + ", Ipv6 addr:" + Ipv6Address + ", Manuf:" + Manufacturer + ", ScanServer:" + ScanServer + ", FirstSeen:" + FirstSeen.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", LastSeen:" + LastSeen.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", Packets:" + PacketsRetrieved.ToString();
        }
    }
}
