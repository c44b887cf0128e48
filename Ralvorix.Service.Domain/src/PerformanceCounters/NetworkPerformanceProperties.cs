/*
 * Network throughput counter names plus the interface Name, numbered from zero.
 */
namespace Ralvorix.Service.Domain.PerformanceCounters
{
    public enum NetworkPerformanceProperties
    {
        BytesReceivedPerSec,
        BytesSentPersec,
        BytesTotalPersec,
        Name
    }
}
