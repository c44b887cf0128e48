/*
 * Turns uptime text into a total number of seconds. Text that contains "day" is split at the
 * comma: the day count comes from the first part and hours and minutes from the second. Other text
 * is read as a number of hours, a number of minutes, or an h:mm clock value.
 */
using System;

namespace Ralvorix.Service.Utilities.Converters
{
    public static class UptimeConverter
    {
        /// <summary>
        /// Reads uptime text such as "3 days, 4:05", "5 min" or "2:10" and returns total seconds;
        /// "3 days, 4:05" gives 3*86400 + 4*3600 + 5*60 = 273900.
        /// </summary>
        public static long ConvertUptime(string input)
        {
            // Convert time in both date + time format and time only format
            var days = 0;
            var hours = 0;
            var minutes = 0;
            var seconds = 0;
            // In "3 days, 4:05", Remove(day - 1) also cuts the space before "day", which leaves
            // "3" for the day count.
            var day = input.IndexOf("day");
            if (day != -1)
            {
                var dayTimeArray = input.Split(',');
                dayTimeArray[0] = dayTimeArray[0].Remove(day - 1);
                days = Convert.ToInt32(dayTimeArray[0]);
                // The unit forms cut the text just before the space that precedes the unit, so "5
                // min" leaves "5". Leftover text that is not a number makes Convert.ToInt32 throw
                // FormatException.
                var hour = dayTimeArray[1].IndexOf("h");
                if (hour != -1)
                {
                    dayTimeArray[1] = dayTimeArray[1].Remove(hour - 1);
                    hours = Convert.ToInt32(dayTimeArray[1]);
                }

                // This searches the second part as the hour branch left it, so it sees the
                // shortened text whenever an "h" was found.
                var min = dayTimeArray[1].IndexOf("min");
                if (min != -1)
                {
                    dayTimeArray[1] = dayTimeArray[1].Remove(min - 1);
                    minutes = Convert.ToInt32(dayTimeArray[1]);
                }

                // A colon value replaces any hours and minutes found above, so "4:05" gives 4
                // hours and 5 minutes.
                var time = dayTimeArray[1].IndexOf(":");
                if (time != -1)
                {
                    var timeArray = dayTimeArray[1].Split(':');
                    hours = Convert.ToInt32(timeArray[0]);
                    minutes = Convert.ToInt32(timeArray[1]);
                }
            }
            else
            {
                var hour = input.IndexOf("h");
                if (hour != -1)
                {
                    hours = Convert.ToInt32(input.Remove(hour - 1));
                }

                var min = input.IndexOf("min");
                if (min != -1)
                {
                    minutes = Convert.ToInt32(input.Remove(min - 1));
                }

                // The same colon rule applies without days: "2:10" gives 2*3600 + 10*60 = 7800.
                var time = input.IndexOf(":");
                if (time != -1)
                {
                    var timeArray = input.Split(':');
                    hours = Convert.ToInt32(timeArray[0]);
                    minutes = Convert.ToInt32(timeArray[1]);
                }
            }

            // Seconds is never changed from zero, so every result is a whole number of minutes.
            return (days * 86400) + (hours * 3600) + (minutes * 60) + seconds;
        }
    }
}
