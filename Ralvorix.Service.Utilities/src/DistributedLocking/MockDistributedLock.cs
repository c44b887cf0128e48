/*
 * Lock provider and lock that never block: Acquire and Release always return true whatever the
 * timeout, Dispose does nothing, and Create ignores name and mode and returns a new lock on each
 * call.
 */
namespace Ralvorix.Service.Utilities.DistributedLocking
{
    public class MockDistributedLock : IDistributedLock
    {
        public MockDistributedLock()
        {
        }

        public bool Acquire(int timeoutMilliseconds = 60000)
        {
            return true;
        }

        public bool Release()
        {
            return true;
        }

        public void Dispose()
        {
        }
    }

    public class MockDistributedLockProvider : IDistributedLockProvider
    {
        public MockDistributedLockProvider()
        {
        }

        public IDistributedLock Create(string lockName, DistributedLockMode mode)
            => new MockDistributedLock();
    }
}
