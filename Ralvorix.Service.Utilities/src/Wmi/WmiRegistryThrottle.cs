/*
 * Caps how many operations run at once with one shared semaphore, created on first use and sized
 * from configuration; each call waits up to a configured timeout, else throws TimeoutException.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Ralvorix.Service.Utilities.Wmi
{
    public static class WmiRegistryThrottle
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Lazy<SemaphoreSlim> _wmiSyncSemaphore = new Lazy<SemaphoreSlim>(InitWmiSyncSemaphore);

        private static SemaphoreSlim InitWmiSyncSemaphore()
        {
            var rawValue = ConfigurationReader.GetIntSetting(dp.apj(1739900748), 16);
            // For example, 0 becomes 1 and 100 becomes 64.
            var throttle = Math.Max(1, Math.Min(rawValue, 64)); // 1 <= throttle <= 64
            return new SemaphoreSlim(throttle, throttle);
        }

        public static T Execute<T>(Func<T> operation)
        {
            var semaphore = _wmiSyncSemaphore.Value;
            var timeout = ScanUtils.GetWmiQueryTimeoutFromSettingsOrDefaultTo15Minutes();
            if (!semaphore.Wait(timeout))
            {
                throw new TimeoutException(string.Format(dp.apj(1739900780), timeout.TotalMinutes));
            }

            try
            {
                return operation();
            }
            finally
            {
                // Released in finally so a throwing operation still frees its slot; a timed-out
                // Wait never gets here.
                semaphore.Release();
            }
        }
    }
}
