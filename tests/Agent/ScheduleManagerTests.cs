/*
 * Builds schedules with ScheduleManager.CreateSchedule from a start time, an interval in ticks and
 * an optional weekday mask. It checks GetNextSchedule for a one-time run, an interval grid with a
 * margin of one hour, and weekday filtering. The DateTime overloads return a date; the tick
 * overloads return 0 when nothing is scheduled.
 */
using System;
using Ralvorix.Echo.Client.BL;
using Xunit;

namespace Ralvorix.Tests.Agent
{
    public class ScheduleManagerTests
    {
        private static readonly DateTime Start = new DateTime(2024, 1, 1); // a Monday
        /// <summary>
        /// One day in ticks, used as the interval; an interval of 0 makes a one-time schedule.
        /// </summary>
        private static readonly long Day = TimeSpan.FromDays(1).Ticks;

        private static DateTime At(double hours) => Start.AddHours(hours);

        [Fact]
        public void OneTimeRunsOnceAndNotWhenLongOverdue()
        {
            var once = ScheduleManager.CreateSchedule(Start.Ticks, 0);

            Assert.Equal(Start, once.GetNextSchedule(At(-1)));
            Assert.Equal(0, once.GetNextSchedule(Start.Ticks));
            // The second argument is the time of the check: 23 hours after the start, the one-time
            // run is still given, while 25 hours after it gives 0.
            Assert.Equal(Start, once.GetNextSchedule(DateTime.MinValue, At(23)));
            Assert.Equal(0, once.GetNextSchedule(0, At(25).Ticks));
        }

        [Fact]
        public void IntervalKeepsToItsGridAndItsMargin()
        {
            var daily = ScheduleManager.CreateSchedule(Start.Ticks, Day);

            Assert.Equal(At(24), daily.GetNextSchedule(At(10)));
            // A run less than the margin (one hour) before a grid point skips that point.
            Assert.Equal(At(48), daily.GetNextSchedule(At(23.5)));
            // A point missed by less than the margin still runs; one missed by more is skipped.
            Assert.Equal(At(48), daily.GetNextSchedule(At(10), At(48.5)));
            Assert.Equal(At(72), daily.GetNextSchedule(At(10), At(50)));
        }

        [Fact]
        public void WeekDaysSkipToTheNextAllowedDay()
        {
            // The mask sets the bit at the DayOfWeek value, so Wednesday (3) gives 8.
            var wednesdays = ScheduleManager.CreateSchedule(Start.Ticks, Day, 1 << (int)DayOfWeek.Wednesday);

            Assert.Equal(new DateTime(2024, 1, 3), wednesdays.GetNextSchedule(Start));
            // Asked from the Wednesday itself, the schedule moves to the following Wednesday.
            Assert.Equal(new DateTime(2024, 1, 10), wednesdays.GetNextSchedule(new DateTime(2024, 1, 3)));
        }
    }
}
