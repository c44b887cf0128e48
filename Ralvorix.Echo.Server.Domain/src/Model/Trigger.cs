/*
 * Scan trigger: its kind, schedule name, interval, week-day and month-day values, execution mode
 * and start time.
 */
using System;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class Trigger
    {
        public TriggerType Type { get; set; }

        public string ScheduleName { get; set; }

        public long Interval { get; set; }

        public int WeekDays { get; set; }

        public int MonthDays { get; set; }

        public ExecutionMode ExecutionMode { get; set; }

        public DateTime StartDateTime { get; set; }
    }
}
