/*
 * Supplies time values without a real database. Database time is UTC now shifted by the machine's
 * local UTC offset, which the constructor captures in minutes and Reset captures again. Setting
 * CustomDatabaseDateTime fixes both the UTC time and the database time to that value, unshifted.
 * DatabaseToUtcDateTime and UtcToDatabaseDateTime apply the stored offset in opposite directions.
 * The LEC conversions reuse them, while the LEC field queries report nothing to convert.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Utilities.DateSources
{
    public class DummyDateTimeService : IDateTimeService, IDummyDateTimeService
    {
        private int databaseAndUtcTimeDifferenceInMinutes;
        private DateTime? customDatabaseDateTime;

        public DummyDateTimeService()
        {
            UpdateDatabaseAndUtcTimeDifferenceInMinutes();
        }

        private void UpdateDatabaseAndUtcTimeDifferenceInMinutes()
        {
            // Result is in minutes, representing the difference of the system timezone and UTC.
            DateTime dateTimeNow = DateTime.Now;
            TimeSpan serviceAndDatabaseTimeDifference = dateTimeNow.Subtract(dateTimeNow.ToUniversalTime());
            // Example: at UTC+5:30 the span is 5 h 30 min, giving 330. At UTC-3:30 both parts are
            // negative, giving -210.
            databaseAndUtcTimeDifferenceInMinutes = serviceAndDatabaseTimeDifference.Hours * 60 + serviceAndDatabaseTimeDifference.Minutes;
        }

        public DateTime? CustomDatabaseDateTime { get => customDatabaseDateTime; set => customDatabaseDateTime = value; }

        public double GetCurrentServiceAndUtcTimeDifference()
        {
            DateTime serviceTime = DateTime.Now;
            TimeSpan diff = serviceTime.Subtract(GetUtcDateTime());
            double somehow = TimeSpan.FromMinutes(diff.TotalMinutes).TotalHours;
            // Rounds up to one decimal: a 5.5 hour difference gives 55 / 10 = 5.5, and 5.51 gives
            // 56 / 10 = 5.6. A set CustomDatabaseDateTime takes the place of UTC now.
            return Math.Ceiling(somehow * 10) / 10;
        }

        public double GetDatabaseAndUtcTimeDifference()
        {
            // Unlike GetCurrentServiceAndUtcTimeDifference, this uses the stored offset, which
            // changes only on construction or Reset.
            return Math.Ceiling(TimeSpan.FromMinutes(databaseAndUtcTimeDifferenceInMinutes).TotalHours * 10) / 10;
        }

        public int GetDatabaseAndUtcTimeDifferenceInMinutes()
        {
            return databaseAndUtcTimeDifferenceInMinutes;
        }

        public HashSet<string> GetDatabaseFieldsNotConvertedForLec()
        {
            return new HashSet<string>();
        }

        public DateTime GetServiceDateTime()
        {
            return DateTime.Now;
        }

        public DateTime GetServiceDate()
        {
            return DateTime.Today;
        }

        public DateTime GetUtcDateTime()
        {
            return CustomDatabaseDateTime ?? DateTime.UtcNow;
        }

        public DateTime GetDatabaseDateTime()
        {
            return CustomDatabaseDateTime ?? DateTime.UtcNow.AddMinutes(databaseAndUtcTimeDifferenceInMinutes);
        }

        public DateTime GetServiceMinDateTime()
        {
            return new DateTime(1900, 1, 1, 12, 0, 0);
        }

        public DateTime DatabaseToUtcDateTime(DateTime input)
        {
            return input.AddMinutes(-databaseAndUtcTimeDifferenceInMinutes);
        }

        public DateTime UtcToDatabaseDateTime(DateTime input)
        {
            return input.AddMinutes(databaseAndUtcTimeDifferenceInMinutes);
        }
        public DateTime GetDbHour(bool includeMinutes = true, bool includeSeconds = true, int addHours = 0)
        {
            DateTime dbNow = GetDatabaseDateTime();
            // addHours changes only the hour field: at 23:40 with addHours 1 the result is 00:40
            // of the same day, not the next day.
            return new DateTime(dbNow.Year, dbNow.Month, dbNow.Day, dbNow.AddHours(addHours).Hour, includeMinutes ? dbNow.Minute : 0, includeSeconds ? dbNow.Second : 0);
        }
        /// <summary>
        /// The table and field are ignored, and every value is shifted by the stored offset.
        /// </summary>
        public DateTime ConvertForLec(DateTime input, string table, string field)
        {
            return DatabaseToUtcDateTime(input);
        }

        public DateTime ConvertFromLec(DateTime input, string table, string field)
        {
            return UtcToDatabaseDateTime(input);
        }

        public bool HasTableFieldsToConvertForLec(string table)
        {
            return false;
        }

        public string GetServiceIsoDateWithOffset()
        {
            // Formats local service time to whole seconds, dropping any fraction.
            var date = GetServiceDateTime();
            // ISO 8601 format
            return $"{date:yyyy-MM-ddTHH:mm:ss}";
        }

        public bool IsDateTimeField(string table, string field)
        {
            return false;
        }

        public void Reset()
        {
            UpdateDatabaseAndUtcTimeDifferenceInMinutes();
        }

        public DateTime GetMaxDateTime()
        {
            return DateTime.MaxValue;
        }

        public DateTime GetBaseScheduleDateTime()
        {
            return new DateTime(1900, 1, 1, 12, 0, 0);
        }
    }
}
