/*
 * Holds a connection type and a MAC address, both as strings.
 */
namespace Ralvorix.Service.Domain.AirWatch.Dto
{
    public class DeviceNetworkInfo
    {
        public string ConnectionType { get; set; }
        public string MACAddress { get; set; }
    }
}
