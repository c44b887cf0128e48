/*
 * Pairs a nested Id object with a Name string and has no Uuid.
 */
namespace Ralvorix.Service.Domain.AirWatch.Dto
{
    public class ModelId
    {
        public AirWatchIdDto Id { get; set; }
        public string Name { get; set; }
    }
}
