/*
 * Decides whether a scan is due, using either a recurring wait interval or the per-day flags and
 * times inherited from ScanScheduleBase. IsScheduledNow takes the current time from
 * DateTimeServiceHelper.GetDatabaseDateTime, not from the IDateTimeService given to the
 * constructor, which only sets the initial day times.
 */
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DateSources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Domain.ScanSchedules
{
    public class ScanSchedule : RecurringScanSchedule, IEntity
    {
        /// <summary>
        /// Case-insensitive lookup of this type's properties by name, built once for the type, so a
        /// day flag can be found from a computed name such as Day3.
        /// </summary>
        private static readonly Dictionary<string, System.Reflection.PropertyInfo> ScanScheduleProperties = typeof(ScanSchedule).GetProperties()
                                                                                                                                 .ToDictionary(p => p.Name, p => p, StringComparer.InvariantCultureIgnoreCase);

        public ScanSchedule(IDateTimeService dateTimeService)
            : base(dateTimeService)
        {
        }

        public ScanSchedule()
        {
        }


        [JsonProperty(PropertyName = "scanScheduleId")]
        public int Id { get; set; }

        /// <summary>
        /// The copy is made with the parameterless constructor, whose ServiceDateTimes.Min day
        /// times are then replaced by this instance's values.
        /// </summary>
        public ScanSchedule Clone()
        {
            return new ScanSchedule
            {
                Id = this.Id,
                Day1 = this.Day1,
                Day2 = this.Day2,
                Day3 = this.Day3,
                Day4 = this.Day4,
                Day5 = this.Day5,
                Day6 = this.Day6,
                Day7 = this.Day7,
                Day1Time = this.Day1Time,
                Day2Time = this.Day2Time,
                Day3Time = this.Day3Time,
                Day4Time = this.Day4Time,
                Day5Time = this.Day5Time,
                Day6Time = this.Day6Time,
                Day7Time = this.Day7Time,
                Recurring = this.Recurring,
                Waittime = this.Waittime,
                Minutes = this.Minutes
            };
        }

        public bool IsScheduledNow(DateTime? lastScanned)
        {
            var now = DateTimeServiceHelper.GetDatabaseDateTime();
            // Recurring mode needs a positive Waittime; with Waittime zero or less, the
            // day-of-week rules apply even if Recurring is set.
            if (Recurring && Waittime > 0)
            {
                // Waittime counts minutes when Minutes is true and hours otherwise: Waittime 3
                // with Minutes false gives 3*60*60 = 10800 seconds.
                var waittime = new TimeSpan(0, 0, Waittime * 60 * (Minutes ? 1 : 60));

                // With a null lastScanned the sum is null and the comparison is false, so an item
                // never scanned is not due in recurring mode.
                if (lastScanned + waittime <= now)
                {
                    return true;
                }
            }
            else
            {
                // DayOfWeek numbers Sunday as 0; mapping it to 7 makes Day1 Monday through Day7
                // Sunday.
                int dayOfWeek = now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)now.DayOfWeek;
                var enabled = ScanScheduleProperties[$"Day{dayOfWeek}"]?.GetValue(this);
                if (enabled != null && bool.Parse(enabled.ToString()))
                {
                    var scanTime = GetType().GetProperty($"Day{dayOfWeek}Time")?.GetValue(this);

                    if (scanTime != null)
                    {
                        var scanTimeDT = (DateTime)scanTime;
                        // Only the time of day of the DayNTime value counts; the scan is due once
                        // today's clock has passed it.
                        if (scanTimeDT.TimeOfDay < now.TimeOfDay)
                        {
                            // Due if the last scan was before today or earlier in the day than the
                            // set time; a null lastScanned makes both tests false. Example: set
                            // time 09:00, now 10:00, last scan today 08:30 gives true, today 09:15
                            // gives false.
                            if (lastScanned < now.Date || lastScanned?.TimeOfDay < scanTimeDT.TimeOfDay)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}
