/*
 * Outcome of adding to a queue: success, full, or already present.
 */
namespace Ralvorix.Service.Domain.Echo
{
    public enum EnqueueResult
    {
        Success,
        QueueCapacityReached,
        AlreadyQueued
    }
}
