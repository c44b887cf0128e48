/*
 * Bundles a Name string, a nested Id object and a Uuid string.
 */
namespace Ralvorix.Service.Domain.AirWatch.Dto
{
    public class UserId
    {
        public string Name { get; set; }
        public AirWatchIdDto Id { get; set; }
        public string Uuid { get; set; }
    }
}
