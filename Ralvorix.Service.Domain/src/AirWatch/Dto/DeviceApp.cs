/*
 * Carries one application's details as a property bag: name, version and build strings, a numeric
 * status, size kept as text, identifier, type and a managed flag.
 */
namespace Ralvorix.Service.Domain.AirWatch.Dto
{
    public class DeviceApp
    {
        public string ApplicationName { get; set; }
        public string Version { get; set; }
        public string BuildVersion { get; set; }
        public int Status { get; set; }
        public string Size { get; set; }
        public string ApplicationIdentifier { get; set; }
        public string Type { get; set; }
        public bool IsManaged { get; set; }
    }
}
