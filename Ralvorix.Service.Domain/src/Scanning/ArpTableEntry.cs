/*
 * Holds one ARP table entry seen during a scan: interface index, IP and MAC address, host name and
 * an optional ARP type. Each property only reads or writes its own private field, with no checks.
 */
namespace Ralvorix.Service.Domain.Scanning
{
    public class ArpTableEntry
    {
        private int _interfaceIndex;
        private string _ipAddress;
        private string _macAddress;
        private string _hostName;
        /// <summary>
        /// Nullable, so an entry can exist without a known ARP type.
        /// </summary>
        private int? _arpType;

        public ArpTableEntry() { }

        public int InterfaceIndex
        {
            get { return _interfaceIndex; }
            set { _interfaceIndex = value; }
        }

        public string IpAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        public string MacAddress
        {
            get { return _macAddress; }
            set { _macAddress = value; }
        }

        public string HostName
        {
            get { return _hostName; }
            set { _hostName = value; }
        }

        public int? ArpType
        {
            get { return _arpType; }
            set { _arpType = value; }
        }

        /// <summary>
        /// A short label with only IP, MAC and interface index; HostName and ArpType are omitted,
        /// and a null address prints as empty text.
        /// </summary>
        public override string ToString()
        {
            return $"{IpAddress} - {MacAddress} (index: {InterfaceIndex})";
        }
    }
}
