/*
 * Exposes a single call that asks the implementation to force garbage collection.
 */
namespace Ralvorix.Scanning
{
    public interface IMemoryHelper
    {
        void ForceGarbageCollector();
    }
}
