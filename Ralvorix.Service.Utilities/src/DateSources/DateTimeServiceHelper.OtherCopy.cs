/*
 * Gives static access to one IDateTimeService chosen through SetInstance. The database-time
 * methods forward to that instance, so SetInstance must run before them, or they throw
 * NullReferenceException. Separately, it checks date strings against the range SqlDateTime
 * accepts.
 */
using System;
using System.Data.SqlTypes;
using System.Diagnostics;

namespace Ralvorix.Service.Utilities.DateSources
{
    public static class DateTimeServiceHelper
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static IDateTimeService _dateTimeService;
        
        public static void SetInstance(IDateTimeService dateTimeService)
        {
            _dateTimeService = dateTimeService;
        }

        public static DateTime GetDatabaseDateTime()
        {
            return _dateTimeService.GetDatabaseDateTime();
        }

        public static DateTime GetDbHour(bool includeMinutes = true, bool includeSeconds = true, int addHours = 0)
        {
            return _dateTimeService.GetDbHour(includeMinutes, includeSeconds, addHours);
        }

        /// <summary>
        /// Null, blank or unparseable text gives null, and so does any parsed date outside the
        /// SqlDateTime range.
        /// </summary>
        public static DateTime? GetDbValidatedDateTime(string dateTime)
        {
            DateTime? date = !string.IsNullOrWhiteSpace(dateTime) ? TryParse(dateTime) : null;
            return date.HasValue && IsDateTimeDbCompatible(date.Value) ? date : null;
        }

        private static DateTime? TryParse(string input)
        {
            DateTime output;
            // DateTime.TryParse uses the current culture's date formats.
            return DateTime.TryParse(input, out output) ? output : null as DateTime?;
        }

        public static bool IsDateTimeDbCompatible(DateTime date)
        {
            try
            {
                // The SqlDateTime constructor throws for a date outside its range, so the caught
                // exception serves as the range test.
                new SqlDateTime(date);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
