/*
 * Holds the seven day flags and seven day times of a weekly scan schedule. The constructor chosen
 * sets the starting times: ServiceDateTimes.Min, the current service time, or a copy of another
 * instance; the flags start false except when copied.
 */
using Ralvorix.Service.Utilities;
using System;

namespace Ralvorix.Service.Domain.ScanSchedules
{
    public class ScanScheduleBase : IScanSchedule
    {
        public ScanScheduleBase()
        {
            var min = ServiceDateTimes.Min;
            Day1Time = min;
            Day2Time = min;
            Day3Time = min;
            Day4Time = min;
            Day5Time = min;
            Day6Time = min;
            Day7Time = min;
        }

        /// <summary>
        /// Copies field by field; bool and DateTime are value types, so later changes to either
        /// instance don't affect the other.
        /// </summary>
        public ScanScheduleBase(ScanScheduleBase scanScheduleBase)
        {
            Day1 = scanScheduleBase.Day1;
            Day1Time = scanScheduleBase.Day1Time;
            Day2 = scanScheduleBase.Day2;
            Day2Time = scanScheduleBase.Day2Time;
            Day3 = scanScheduleBase.Day3;
            Day3Time = scanScheduleBase.Day3Time;
            Day4 = scanScheduleBase.Day4;
            Day4Time = scanScheduleBase.Day4Time;
            Day5 = scanScheduleBase.Day5;
            Day5Time = scanScheduleBase.Day5Time;
            Day6 = scanScheduleBase.Day6;
            Day6Time = scanScheduleBase.Day6Time;
            Day7 = scanScheduleBase.Day7;
            Day7Time = scanScheduleBase.Day7Time;
        }

        public ScanScheduleBase(IDateTimeService dateTimeService)
        {
            // The service time is read once, so all seven days start with the same value.
            var now = dateTimeService.GetServiceDateTime();
            Day1Time = now;
            Day2Time = now;
            Day3Time = now;
            Day4Time = now;
            Day5Time = now;
            Day6Time = now;
            Day7Time = now;
        }

        /// <summary>
        /// ScanSchedule.IsScheduledNow reads these as Day1 Monday to Day7 Sunday and compares only
        /// the time of day of each DayNTime.
        /// </summary>
        public bool Day1 { get; set; }
        public bool Day2 { get; set; }
        public bool Day3 { get; set; }
        public bool Day4 { get; set; }
        public bool Day5 { get; set; }
        public bool Day6 { get; set; }
        public bool Day7 { get; set; }
        public DateTime Day1Time { get; set; }
        public DateTime Day2Time { get; set; }
        public DateTime Day3Time { get; set; }
        public DateTime Day4Time { get; set; }
        public DateTime Day5Time { get; set; }
        public DateTime Day6Time { get; set; }
        public DateTime Day7Time { get; set; }
    }
}
