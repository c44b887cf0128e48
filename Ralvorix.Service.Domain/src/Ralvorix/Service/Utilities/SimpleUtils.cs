using System;
using System.Collections.Generic;
using Ralvorix.Service.Utilities.DateSources;
using Ralvorix.Service.Utilities.ELinq;

namespace Ralvorix.Service.Utilities
{
    /// <summary>
    /// Reads of database and WMI values that may be missing.
    /// </summary>
    public static class SimpleUtils
    {
        public static T FixDbNull<T>(object value)
        {
            return Utils.FixDbNull<T>(value);
        }

        public static int FixDbNullInt(object value)
        {
            return Utils.FixDbNullInt(value);
        }

        /// <summary>
        /// The value under key converted to T, or the default of T (null for a string) when the key
        /// is missing or its value is null.
        /// </summary>
        public static T GetValueOrNull<T>(IDictionary<string, string> data, string key)
        {
            return data != null && data.TryGetValue(key, out var value) && value != null
                ? (T)Convert.ChangeType(value, typeof(T))
                : default(T);
        }

        /// <summary>
        /// Seconds since the Unix epoch as a date.
        /// </summary>
        public static DateTime DateTimeFromSecondsTimestamp(long seconds)
        {
            return seconds.FromUnixTimestamp();
        }

        /// <summary>
        /// Text as a date (also called as an extension); empty, unparsable or out-of-database-range
        /// text gives null.
        /// </summary>
        public static DateTime? ConvertStringToDateTime(this string value)
        {
            return DateTimeServiceHelper.GetDbValidatedDateTime(value);
        }
    }
}
