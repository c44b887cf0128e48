/*
 * Bundles a nested Id object with a Uuid and a Name string.
 */
namespace Ralvorix.Service.Domain.AirWatch.Dto
{
    public class LocationGroupId
    {
        public AirWatchIdDto Id { get; set; }
        public string Uuid { get; set; }
        public string Name { get; set; }
    }
}
