/*
 * Turns an uptime text into a total number of seconds. If the text contains "day(s)", it is split
 * on commas: the day count is read from the first part and the hours or minutes from the second.
 * Otherwise the hours or minutes are read from the whole text. Each number is the text before the
 * space that precedes its unit word.
 */
using System;

namespace Ralvorix.Service.Utilities.Converters
{
    public class UptimeConverter
    {
        public static long ConvertUptime(string input)
        {
            string[] values;
            int days = 0;
            int hours;
            int minutes;
            int seconds;
            int index;

            hours = minutes = seconds = 0;

            int daysIndex = input.IndexOf("day(s)");
            if (daysIndex != -1)
            {
                values = input.Split(',');
                values[0] = values[0].Remove(daysIndex - 1);
                // Example: "3 day(s), 4 Hours" gives days 3, and " 4 Hours" gives hours 4 because
                // Convert.ToInt32 accepts the leading space. The total is 3*86400 + 4*3600 =
                // 273600.
                days = Convert.ToInt32(values[0]);

                index = values[1].IndexOf("Hours");
                if (index != -1)
                {
                    values[1] = values[1].Remove(index - 1);
                    hours = Convert.ToInt32(values[1]);
                }

                index = values[1].IndexOf("Minutes");
                if (index != -1)
                {
                    values[1] = values[1].Remove(index - 1);
                    minutes = Convert.ToInt32(values[1]);
                }

                // A text containing ", Seconds" is read as colon fields instead, with hours and
                // minutes taken from the first two parts.
                index = values[1].IndexOf(", Seconds");
                if (index != -1)
                {
                    values = values[1].Split(':');
                    hours = Convert.ToInt32(values[0]);
                    minutes = Convert.ToInt32(values[1]);
                }
            }
            else
            {
                index = input.IndexOf("Hours");
                if (index != -1)
                {
                    hours = Convert.ToInt32(input.Remove(index - 1));
                }

                index = input.IndexOf("Minutes");
                if (index != -1)
                {
                    minutes = Convert.ToInt32(input.Remove(index - 1));
                }

                index = input.IndexOf(", Seconds");
                if (index != -1)
                {
                    values = input.Split(':');
                    hours = Convert.ToInt32(values[0]);
                    minutes = Convert.ToInt32(values[1]);
                }
            }

            // Each term is cast to long before multiplying so large day counts do not overflow
            // int. No branch assigns seconds, so that term adds 0.
            return ((long)days * 86400) + ((long)hours * 3600) + ((long)minutes * 60) + seconds;
        }
    }
}
