using System;

namespace Ralvorix.Service.Utilities.ELinq
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The Kind is Unspecified; ToUnixTimestamp turns a local input into UTC before subtracting.
        /// </summary>
        public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1);

        public static long ToUnixTimestamp(this DateTime input)
        {
            if (input.Kind == DateTimeKind.Local) input = input.ToUniversalTime();
            // The cast truncates fractions toward zero, so dates before 1970 round toward the
            // epoch.
            return (long)input.Subtract(UnixEpoch).TotalSeconds;
        }

        public static DateTime FromUnixTimestamp(this long input)
        {
            return UnixEpoch.AddSeconds(input);
        }

        public static DateTime Truncate(this DateTime dateTime, TimeSpan timeSpan)
        {
            if (timeSpan == TimeSpan.Zero) return dateTime; // Or could throw an ArgumentException
            if (dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue) return dateTime; // do not modify "guard" values
            // Rounds down to a multiple of the span counted from year 1, e.g. 10:47 truncated to
            // 15 minutes gives 10:45.
            return dateTime.AddTicks(-(dateTime.Ticks % timeSpan.Ticks));
        }
    }
}
