using System;

namespace Ralvorix.Service.Utilities.ELinq
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The start of Unix time.
        /// </summary>
        public static readonly DateTime UnixEpoch = new(1970, 1, 1);

        /// <summary>
        /// Converts a date to the number of seconds since the Unix epoch.
        /// </summary>
        /// <param name="input">The date to convert.</param>
        /// <returns>The Unix timestamp.</returns>
        public static long ToUnixTimestamp(this DateTime input)
        {
            // The fraction is dropped toward zero. Dates before 1970 give negative values.
            if (input.Kind == DateTimeKind.Local) input = input.ToUniversalTime();
            return (long)(input - UnixEpoch).TotalSeconds;
        }

        /// <summary>
        /// Converts a number of seconds since the Unix epoch to a date.
        /// </summary>
        /// <param name="input">The Unix timestamp.</param>
        /// <returns>The date.</returns>
        public static DateTime FromUnixTimestamp(this long input)
        {
            return UnixEpoch.AddSeconds(input);
        }

        /// <summary>
        /// Truncates a date to a multiple of the given time span.
        /// </summary>
        /// <param name="dateTime">The date to truncate.</param>
        /// <param name="timeSpan">The precision to truncate to.</param>
        /// <returns>The truncated date.</returns>
        public static DateTime Truncate(this DateTime dateTime, TimeSpan timeSpan)
        {
            if (timeSpan == TimeSpan.Zero) return dateTime;
            // The edge values are returned as they are, so later arithmetic on them cannot
            // overflow.
            if (dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue) return dateTime;
            // Example: 10:07:45 truncated to 5 minutes gives 10:05:00.
            return dateTime.AddTicks(-(dateTime.Ticks % timeSpan.Ticks));
        }
    }
}
