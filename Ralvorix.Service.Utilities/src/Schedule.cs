using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Utilities
{
    /// <summary>
    /// Interface to determine the next schedule based on some parameters.
    /// </summary>
    public abstract class Schedule
    {
        /// <summary>
        /// Times are in ticks. A result of 0 means there is no next run.
        /// </summary>
        public abstract long GetNextSchedule(long lastExecute);

        public abstract long GetNextSchedule(long lastExecute, long now);
        // Hide default constructor as this class serves as a base to other classes, that should contain logic.
        protected Schedule() { }

        // A day in ticks
        private static readonly long OneDay = new TimeSpan(1, 0, 0, 0).Ticks;
        // A two days in ticks
        private static readonly long TwoDays = new TimeSpan(2, 0, 0, 0).Ticks;
        // One hour in ticks
        private static readonly long OneHour = new TimeSpan(0, 1, 0, 0).Ticks;
        // Ten minutes in ticks
        private static readonly long TenMinutes = new TimeSpan(0, 0, 10, 0).Ticks;

        /// <summary>
        /// Determines the next schedule based only on the time of the previous occurances,
        /// if this schedule is behind the schedule returns the schedule that it would have been.
        /// </summary>
        /// <param name="lastExecute">The last date it was executed.</param>
        /// <returns>The next schedule based on the CURRENT time.</returns>
        public DateTime GetNextSchedule(DateTime lastExecute)
        {
            return new DateTime(GetNextSchedule(lastExecute.Ticks));
        }

        /// <summary>
        /// Determines the next schedule based only on the time of the previous occurances,
        /// if this schedule is behind the schedule returns the schedule that it would have been.
        /// </summary>
        /// <param name="lastExecute">The last date it was executed.</param>
        /// <param name="now">Current Date, where the search is starting.</param>
        /// <returns>The next schedule based on the provided time.</returns>
        public DateTime GetNextSchedule(DateTime lastExecute, DateTime now)
        {
            return new DateTime(GetNextSchedule(lastExecute.Ticks, now.Ticks));
        }

        /// <summary>
        /// An interval of 0 or less gives a one-time schedule. The listed weekday and monthday
        /// masks, including 0, count as "no day filter" and give a plain interval schedule. Any
        /// other mask gives the weekly/monthly schedule.
        /// </summary>
        public static Schedule CreateSchedule(long start, long interval, byte weekDays = 0, uint monthDays = 0)
        {
            if (interval <= 0)
            {
                return new OneTimeSchedule(start);
            }
            // ReSharper disable EqualExpressionComparison
            if ((weekDays == 255 || weekDays == 127 || weekDays == 0) && (monthDays == uint.MaxValue || monthDays == 2147483647 || monthDays == 03221225471 || monthDays == 0))
            {
                // ReSharper restore EqualExpressionComparison
                return new SimpleIntervalSchedule(start, interval);
            }
            return new WeeklyMonthlySchedule(start, interval, weekDays, monthDays);
        }

        /// <summary>
        /// Creates a One time schedule.
        /// </summary>
        public class OneTimeSchedule : Schedule
        {
            private readonly long _scheduledTime;
            private static readonly long MaxMargin = new TimeSpan(0, 24, 0, 0).Ticks;

            public OneTimeSchedule(long time)
            {
                _scheduledTime = time;
            }

            /// <summary>
            /// Once run at or after its time, the one-time schedule returns 0 and is finished.
            /// </summary>
            public override long GetNextSchedule(long lastExecute)
            {
                if (lastExecute >= _scheduledTime)
                {
                    return 0;
                }
                return _scheduledTime;
            }

            /// <summary>
            /// A pending run more than 24 hours older than now is dropped and returns 0.
            /// </summary>
            public override long GetNextSchedule(long lastExecute, long now)
            {
                var schedule = GetNextSchedule(lastExecute);
                if (schedule >= now - MaxMargin)
                {
                    return schedule;
                }
                return 0;
            }
        }

        /// <summary>
        /// Defines a simple interval schedule based on less hard rules.
        /// Starting time and an interval is the base.
        ///  
        /// When possible: if the last execution can be late a bit without error,
        /// it shouldn't be executed. this is used to avoid double scheduling.
        ///  
        /// execution at 15 min intervals.
        ///  
        /// If the execution is too early, for instance the last execution was slightly earlier than is should,
        /// it will still be executed at the current interval.
        /// execution at 30 min intervals.
        /// </summary>
        public class SimpleIntervalSchedule : Schedule
        {
            /// <summary>
            /// Ticks on which to base the timings
            /// </summary>
            public long Start { get; }
            /// <summary>
            /// The time span between each occurrence of the schedule in ticks.
            /// </summary>
            public long Interval { get; }
            /// <summary>
            /// The grace period for which a schedule can be early or late
            /// </summary>
            public long Margin { get; }

            /// <summary>
            /// The margin is a quarter of the interval, capped at 1 hour, or at 1 day when the
            /// interval is over two days. For example, 1 h gives 15 min, 8 h gives 1 h, and 7 days
            /// gives 1 day.
            /// </summary>
            public SimpleIntervalSchedule(long start, long interval)
            {
                Start = start;
                Interval = interval;

                Margin = interval / 4;
                var maxMargin = interval > TwoDays ? OneDay : OneHour;
                if (Margin > maxMargin)
                {
                    Margin = maxMargin;
                }
            }

            /// <summary>
            /// With now as 0, only the last run time is used and missed slots are not skipped.
            /// </summary>
            public override long GetNextSchedule(long lastExecute)
            {
                return GetNextSchedule(lastExecute, 0);
            }

            public override long GetNextSchedule(long lastExecute, long now)
            {
                // Rounds up to the next slot on the start + n·interval grid. For example, with
                // start 0, interval 60 and last run 130, the next slot is 180.
                var schedule = Start + Interval * (long)Math.Ceiling((lastExecute - Start) / (double)Interval);
                // A slot within the margin after the last run counts as already done. With a 15
                // min margin, a run at 9:50 skips the 10:00 slot and moves to 11:00.
                if (schedule < lastExecute + Margin)
                {
                    schedule += Interval;
                }
                // The schedule never fires before Start, even if the last run is older.
                if (schedule < Start)
                {
                    schedule = Start;
                }
                // For intervals over ten minutes, slots missed before now are skipped. Only the
                // current slot, or one still within margin, is returned.
                if (now > 0 && Interval > TenMinutes)
                {
                    var scheduleNow = Start + Interval * (long)Math.Ceiling((now - Start) / (double)Interval);
                    // The previous slot is kept while now is still within its margin. Otherwise
                    // the upcoming slot is used.
                    if (now < scheduleNow + Margin - Interval)
                    {
                        scheduleNow -= Interval;
                    }
                    if (schedule < scheduleNow)
                    {
                        schedule = scheduleNow;
                    }
                }
                return schedule;
            }
        }

        /// <summary>
        /// Defines a schedule based on harder rules.
        /// Starting time and an interval is still the base, but on top of that is the
        /// possibility to state specific days on which the schedule should trigger.
        /// </summary>
        public class WeeklyMonthlySchedule : Schedule
        {
            /// <summary>
            /// Ticks on which to base the timings
            /// </summary>
            public long Start { get; }
            /// <summary>
            /// The time span between each occurrence of the schedule in ticks.
            /// </summary>
            public long Interval { get; }
            /// <summary>
            /// The grace period for which a schedule can be early or late
            /// </summary>
            public long Margin { get; }

            /// <summary>
            /// The days of the month on which the schedule may trigger
            /// </summary>
            public IReadOnlyList<bool> MonthDays => _monthDays.ToList().AsReadOnly();
            /// <summary>
            /// The days of the week on which the schedule may trigger
            /// </summary>
            public IReadOnlyList<bool> WeekDays => _weekDays.ToList().AsReadOnly();

            private readonly bool[] _monthDays = new bool[31];
            private readonly bool[] _weekDays = new bool[7];

            private readonly bool _eomDay;

            public WeeklyMonthlySchedule(long start, long interval, byte weekDays = 0, uint monthDays = 0)
            {
                Start = start;
                Interval = interval;

                Margin = interval / 4;
                // The margin here is a quarter of the interval, capped only at one day.
                if (Margin > OneDay)
                {
                    Margin = OneDay;
                }

                // 0 or only the top bit means every weekday. Bit 0 is Sunday, matching the
                // DayOfWeek order used in the lookup below.
                var wd = weekDays is 0 or 0b10000000 ? 0b11111111 : weekDays;
                for (var i = 0; i < _weekDays.Length; i++)
                {
                    _weekDays[i] = (wd & 1) == 1;
                    wd >>= 1;
                }

                // 0 means every month day. Bits 0-30 are days 1-31, and bit 31 means the last day
                // of the month.
                var md = monthDays == 0 ? uint.MaxValue : monthDays;
                for (var i = 0; i < _monthDays.Length; i++)
                {
                    _monthDays[i] = (md & 1) == 1;
                    md >>= 1;
                }
                _eomDay = (md & 1) == 1;
            }

            public override long GetNextSchedule(long lastExecute)
            {
                return GetNextSchedule(lastExecute, 0);
            }

            public override long GetNextSchedule(long lastExecute, long now)
            {
                var schedule = Start + Interval * (long)Math.Ceiling((lastExecute - Start) / (double)Interval);
                if (schedule < lastExecute + Margin)
                {
                    schedule += Interval;
                }
                if (schedule < Start)
                {
                    schedule = Start;
                }
                if (now > 0 && Interval > TenMinutes)
                {
                    var scheduleNow = Start + Interval * (long)Math.Ceiling((now - Start) / (double)Interval);
                    if (now < scheduleNow + Margin - Interval)
                    {
                        scheduleNow -= Interval;
                    }
                    if (schedule < scheduleNow)
                    {
                        schedule = scheduleNow;
                    }
                }
                // Steps up to 367 times, about a year of days. If no allowed day is found in that
                // time, it returns 0.
                for (var i = 0; i <= 366; i++)
                {
                    var time = new DateTime(schedule);
                    if (
                        _weekDays[(int)time.DayOfWeek] &&
                        (_monthDays[time.Day - 1] || (_eomDay && DateTime.DaysInMonth(time.Year, time.Month) == time.Day)))
                    {
                        return schedule;
                    }
                    // Moves to the first slot on the grid at or after the next midnight. For
                    // example, with a 6 h interval at 18:00, that is 1 interval, to 00:00.
                    schedule += Interval * (long)Math.Ceiling((OneDay - time.TimeOfDay.Ticks) / (double)Interval);
                }
                return 0;
            }
        }
    }
}
