/*
 * Describes one network interface entry: connection type, IP and MAC address strings, a connected
 * flag and a sort position. NetworkSearchDevice holds a list of these for each device, and the
 * three string properties start null.
 */
namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class DeviceNetworkInfo
    {
        private string _connectionType;
        private string _ipAddress;
        private string _macAddress;

        public DeviceNetworkInfo()
        {
        }

        public string ConnectionType
        {
            get
            {
                return this._connectionType;
            }
            set
            {
                this._connectionType = value;
            }
        }

        public string IPAddress
        {
            get
            {
                return this._ipAddress;
            }
            set
            {
                this._ipAddress = value;
            }
        }

        public string MACAddress
        {
            get
            {
                return this._macAddress;
            }
            set
            {
                this._macAddress = value;
            }
        }

        /// <summary>
        /// IsConnected and Sort are auto-properties that default to false and 0; Sort is only
        /// stored here, and nothing in this class orders a list by it.
        /// </summary>
        public bool IsConnected { get; set; }

        /// <summary>
        /// Order in which the device lists its interfaces.
        /// </summary>
        public int Sort { get; set; }
    }
}
