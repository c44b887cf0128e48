/*
 * Makes an IDistributedLock for a lock name in a given DistributedLockMode.
 */
namespace Ralvorix.Service.Utilities.DistributedLocking;

public interface IDistributedLockProvider
{
    IDistributedLock Create(string lockName, DistributedLockMode mode);
}
