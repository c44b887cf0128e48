/*
 * Holds one Plug and Play entity found on an asset, with the Service and DriverName strings
 * recorded for it. It has no logic of its own.
 */
namespace Ralvorix.Service.Domain.DriverScanning
{
    public class SystemDriverPnpEntity
    {
        public SystemDriverPnpEntity()
        {
        }

        public long SystemDriverPnpEntityId { get; set; }
        public string DeviceId { get; set; }
        public string Name { get; set; }
        public int AssetId { get; set; }
        public string Service { get; set; }
        public string DriverName { get; set; }
    }
}
