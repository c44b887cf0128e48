/*
 * Plain schedule record: an id, a name, a start time, an optional interval, week-day and month-day
 * values, and an execution mode string.
 */
using System;

namespace Ralvorix.Service.Domain
{
    public class SystemSchedule
    {
        public int ScheduleId { get; set; }

        public string ScheduleName { get; set; }

        public DateTime StartTime { get; set; }

        public long? Interval { get; set; }

        public byte? WeekDays { get; set; }

        public int? MonthDays { get; set; }

        public string ExecutionMode { get; set; }
    }
}
