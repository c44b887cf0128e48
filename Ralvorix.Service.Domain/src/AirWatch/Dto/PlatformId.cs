/*
 * Pairs a nested Id object with a Name string, shaped like ModelId.
 */
namespace Ralvorix.Service.Domain.AirWatch.Dto
{
    public class PlatformId
    {
        public AirWatchIdDto Id { get; set; }
        public string Name { get; set; }
    }
}
