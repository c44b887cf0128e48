/*
 * A disposable lock whose Acquire waits up to a timeout, 60000 milliseconds by default; Acquire
 * and Release each report a bool.
 */
using System;

namespace Ralvorix.Service.Utilities.DistributedLocking;

public interface IDistributedLock : IDisposable
{
    bool Acquire(int timeoutMilliseconds = 60000);

    bool Release();
}
