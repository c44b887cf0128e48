/*
 * Works out when a scheduled task should next run, in DateTime ticks, from the last run time and
 * optionally the current time. CreateSchedule picks one of three nested strategies: a single run,
 * a fixed repeating interval, or an interval filtered by weekday and month-day bit masks. The
 * DateTime overloads only convert to and from ticks around the abstract tick versions. A result of
 * 0 means there is no next run.
 */
using System;
using Ralvorix.Echo.Client.IBL;

namespace Ralvorix.Echo.Client.BL
{
    public abstract class ScheduleManager : ISchedule
    {
        private static readonly long OneDay = new TimeSpan(1, 0, 0, 0).Ticks;

        private static readonly long TwoDays = new TimeSpan(2, 0, 0, 0).Ticks;

        private static readonly long OneHour = new TimeSpan(0, 1, 0, 0).Ticks;

        public abstract long GetNextSchedule(long lastExecute);

        public abstract long GetNextSchedule(long lastExecute, long now);

        public DateTime GetNextSchedule(DateTime lastExecute)
        {
            return new DateTime(GetNextSchedule(lastExecute.Ticks));
        }

        public DateTime GetNextSchedule(DateTime lastExecute, DateTime now)
        {
            return new DateTime(GetNextSchedule(lastExecute.Ticks, now.Ticks));
        }

        /// <summary>
        /// Example: interval 0 gives a one-time schedule at start, and weekDays 0x7F with monthDays
        /// 0 gives a plain interval. Any other mask pair goes to the weekly/monthly manager.
        /// </summary>
        public static ScheduleManager CreateSchedule(long start, long interval, byte weekDays = 0, uint monthDays = 0)
        {
            if (interval <= 0)
                return new OneTimeScheduleManager(start);
            if((weekDays == 0x00 || weekDays == 0xFF || weekDays == 0x7F) && (monthDays == 0 || monthDays == uint.MaxValue || monthDays == int.MaxValue || monthDays == 3221225471))
                return new SimpleIntervalScheduleManager(start, interval);
            return new WeeklyMonthlyScheduleManager(start, interval, weekDays, monthDays);
        }

        private class OneTimeScheduleManager : ScheduleManager
        {
            private readonly long _time;
            /// <summary>
            /// Runs older than 24 hours are treated as missed for good, and are not replayed.
            /// </summary>
            private static readonly long _margin = new TimeSpan(0, 24, 0, 0).Ticks;

            public OneTimeScheduleManager(long time)
            {
                _time = time;
            }

            /// <summary>
            /// Example: with _time at T, lastExecute before T returns T, and lastExecute at or
            /// after T returns 0.
            /// </summary>
            public override long GetNextSchedule(long lastExecute)
            {
                return lastExecute < _time ? _time : 0;
            }

            public override long GetNextSchedule(long lastExecute, long now)
            {
                var next = GetNextSchedule(lastExecute);
                // If the planned time lies more than the margin before now, it returns 0. For
                // example, a time 30 hours ago gives 0, and one 2 hours ago is still returned.
                return next < now - _margin ? 0 : next;
            }
        }

        private class SimpleIntervalScheduleManager : ScheduleManager
        {
            private readonly long _start;
            private readonly long _interval;
            private readonly long _margin;

            public SimpleIntervalScheduleManager(long start, long interval)
            {
                _start = start;
                _interval = interval;
                // The margin is a quarter of the interval, capped at one hour, or at one day when
                // the interval is longer than two days. Example: an interval of 2 hours gives 30
                // minutes, and 8 hours gives the one-hour cap.
                _margin = interval / 4;
                var hi = _interval > TwoDays ? OneDay : OneHour;
                if (_margin > hi) _margin = hi;
            }

            public override long GetNextSchedule(long lastExecute)
            {
                return GetNextSchedule(lastExecute, 0);
            }

            public override long GetNextSchedule(long lastExecute, long now)
            {
                // Rounds lastExecute up to the next point on the grid start + k*interval. If that
                // point falls within the margin of the last run, it skips one step. Example: start
                // 0, interval 4h, margin 1h, last run 7.5h gives 8h, and since 8h < 8.5h the
                // result is 12h.
                var next = _start + _interval * (long)Math.Ceiling((lastExecute - _start) / (double)_interval);
                if (next < lastExecute + _margin) next += _interval;
                if (next < _start) next = _start;
                if (now > 0)
                {
                    var nex2 = _start + _interval * (long)Math.Ceiling((now - _start) / (double)_interval);
                    // Steps back one grid point if now is still within the margin after it. In the
                    // 4h example, now = 8.5h turns 12h back into 8h, so a run that was just missed
                    // still happens. Taking the larger value keeps the result from going behind
                    // now's grid point.
                    if (now < nex2 + _margin - _interval) nex2 -= _interval;
                    if (next < nex2) next = nex2;
                }
                return next;
            }
        }

        private class WeeklyMonthlyScheduleManager : ScheduleManager
        {
            private readonly long _start;
            private readonly long _interval;
            private readonly long _margin;
            private readonly bool[] _weekDays = new bool[7];
            private readonly bool[] _monthDays = new bool[31];
            private readonly bool _lastDayOfMonth;

            public WeeklyMonthlyScheduleManager(long start, long interval, byte weekDays = 0, uint monthDays = 0)
            {
                _start = start;
                _interval = interval;
                _margin = interval / 4;
                if (_margin > OneDay) _margin = OneDay;

                // Bit i of weekDays maps to DayOfWeek i, with Sunday as bit 0. Zero or only the
                // high bit means every day.
                var wd = weekDays == 0 || weekDays == 0x80 ? 0xFF : weekDays;
                for (var i = 0; i < _weekDays.Length; i++)
                {
                    _weekDays[i] = (wd & 1) == 1;
                    wd >>= 1;
                }

                // Bits 0..30 map to day 1..31 of the month. Zero means all days.
                var md = monthDays == 0 ? uint.MaxValue : monthDays;
                for (var i = 0; i < _monthDays.Length; i++)
                {
                    _monthDays[i] = (md & 1) == 1;
                    md >>= 1;
                }

                // After 31 shifts, the one remaining bit, bit 31, marks the last day of any month.
                _lastDayOfMonth = (md & 1) == 1;
            }

            public override long GetNextSchedule(long lastExecute)
            {
                return GetNextSchedule(lastExecute, 0);
            }

            public override long GetNextSchedule(long lastExecute, long now)
            {
                var next = _start + _interval * (long)Math.Ceiling((lastExecute - _start) / (double)_interval);
                if (next < lastExecute + _margin) next += _interval;
                if (next < _start) next = _start;
                if (now > 0)
                {
                    var nex2 = _start + _interval * (long)Math.Ceiling((now - _start) / (double)_interval);
                    if (now < nex2 + _margin - _interval) nex2 -= _interval;
                    if (next < nex2) next = nex2;
                }
                // Checks up to 367 days. Each miss jumps by whole intervals to the first grid
                // point at or after the next midnight. If no allowed day is found, it returns 0,
                // which can happen when, for example, the only allowed month-day never falls on an
                // allowed weekday.
                for (var i = 0; i <= 366; i++)
                {
                    var dt = new DateTime(next);
                    if (_weekDays[(int)dt.DayOfWeek]
                        && (_monthDays[dt.Day - 1] || _lastDayOfMonth && DateTime.DaysInMonth(dt.Year, dt.Month) == dt.Day))
                        return next;
                    next += _interval * (long)Math.Ceiling((OneDay - dt.TimeOfDay.Ticks) / (double)_interval);
                }
                return 0;
            }
        }
    }
}
