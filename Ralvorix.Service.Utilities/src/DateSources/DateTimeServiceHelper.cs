/*
 * Forwards database-time calls to the IDateTimeService passed to SetInstance, which must be called
 * first. It also checks parsed dates against the SQL date range.
 */
using System;
using System.Data.SqlTypes;

namespace Ralvorix.Service.Utilities.DateSources
{
    public static class DateTimeServiceHelper
    {
        private static IDateTimeService dateTimeService;

        public static void SetInstance(IDateTimeService dateTimeService)
        {
            DateTimeServiceHelper.dateTimeService = dateTimeService;
        }

        public static DateTime GetDatabaseDateTime()
        {
            return dateTimeService.GetDatabaseDateTime();
        }

        public static DateTime GetDbHour(bool includeMinutes = true, bool includeSeconds = true, int addHours = 0)
        {
            return dateTimeService.GetDbHour(includeMinutes, includeSeconds, addHours);
        }

        public static DateTime? GetDbValidatedDateTime(string dateTime)
        {
            // Blank or unparseable text yields null, and so does a parsed date outside the SQL
            // range.
            DateTime? parsedValue = !string.IsNullOrWhiteSpace(dateTime)
                ? DateTime.TryParse(dateTime, out var date)
                    ? date
                    : (DateTime?)null
                : null;

            return parsedValue != null && IsDateTimeDbCompatible(parsedValue.Value) ? parsedValue : null;
        }

        public static bool IsDateTimeDbCompatible(DateTime date)
        {
            // SqlDateTime accepts only a narrower range than DateTime. DateTime.MinValue makes the
            // constructor throw, so this returns false, while a current date returns true.
            try
            {
                // SqlDateTime has an Overflow Exception if date is not in any of the ranges accepted from SQL
                _ = new SqlDateTime(date);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
