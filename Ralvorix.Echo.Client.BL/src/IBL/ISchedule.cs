/*
 * Gives a schedule's next run as ticks or DateTime; EchoClient passes the last scan and now and
 * treats zero or less as no run.
 */
using System;

namespace Ralvorix.Echo.Client.IBL
{
    public interface ISchedule
    {
        long GetNextSchedule(long lastExecute);

        long GetNextSchedule(long lastExecute, long now);

        DateTime GetNextSchedule(DateTime lastExecute);

        DateTime GetNextSchedule(DateTime lastExecute, DateTime now);
    }
}
