/*
 * Holds a single integer identifier value as its own object.
 */
namespace Ralvorix.Service.Domain.AirWatch.Dto
{
    public class AirWatchIdDto
    {
        public int Value { get; set; }
    }
}
