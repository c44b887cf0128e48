/*
 * Runs an action up to maxAttemptCount times, sleeping retryInterval before each attempt after the
 * first and returning the first successful result. Each caught exception is kept, and if all
 * attempts fail they are thrown together as an AggregateException; e.g. three failures with a
 * two-second interval wait four seconds in total. A count of zero or less throws an empty
 * AggregateException without running the action.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ralvorix.Service.Utilities.Retry
{
    public static class Retry
    {
        public static void Do(
            Action action,
            TimeSpan retryInterval,
            int maxAttemptCount = 3)
        {
            Do(() => { action(); return false; }, retryInterval, maxAttemptCount);
        }

        public static T Do<T>(
            Func<T> action,
            TimeSpan retryInterval,
            int maxAttemptCount = 3)
        {
            var exceptions = new List<Exception>();

            for (int attempted = 0; attempted < maxAttemptCount; attempted++)
            {
                try
                {
                    if (attempted > 0)
                    {
                        Thread.Sleep(retryInterval);
                    }
                    return action();
                }
                catch (Exception ex)
                {
                    exceptions.Add(ex);
                }
            }
            throw new AggregateException(exceptions);
        }
    }
}
