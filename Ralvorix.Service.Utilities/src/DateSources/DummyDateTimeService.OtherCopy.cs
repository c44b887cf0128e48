/*
 * An in-process IDateTimeService that treats the local machine's clock as the database clock. It
 * stores the local offset from UTC in minutes, taken at construction and again on Reset, and
 * derives database time and the UTC conversions from that offset. Setting CustomDatabaseDateTime
 * fixes both the UTC clock and the database clock at that value. The table and field hooks treat
 * every table and field in the same way.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Ralvorix.Service.Utilities.DateSources
{
    public class DummyDateTimeService : IDateTimeService, IDummyDateTimeService
    {
        #region private fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _utcDiffInMinutes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? _customDatabaseDateTime;
        #endregion

        public DummyDateTimeService() { Initialize(); }

        #region private methods
        private void Initialize()
        {
            var now = DateTime.Now;
            var diff = now.Subtract(now.ToUniversalTime());
            // The offset keeps only whole minutes: UTC+5:30 gives 5*60 + 30 = 330, and UTC-3:30
            // gives -3*60 + -30 = -210.
            _utcDiffInMinutes = diff.Hours * 60 + diff.Minutes;
        }
        #endregion

        #region IDummyDateTimeService implementation

        public DateTime? CustomDatabaseDateTime
        {
            get { return this._customDatabaseDateTime; }
            set { this._customDatabaseDateTime = value; }
        }

        public double GetCurrentServiceAndUtcTimeDifference()
        {
            // When CustomDatabaseDateTime is set, the local clock is compared with that fixed
            // value instead of the real UTC time.
            var utcDiff = DateTime.Now.Subtract(this.GetUtcDateTime());
            // Rounds up to tenths of an hour: 330 minutes is 5.5 hours and stays 5.5, while 20
            // minutes is 0.333 hours and becomes 0.4. Negative values round toward zero.
            return Math.Ceiling(TimeSpan.FromMinutes(utcDiff.TotalMinutes).TotalHours * 10.0) / 10.0;
        }

        public double GetDatabaseAndUtcTimeDifference()
        {
            return Math.Ceiling(TimeSpan.FromMinutes(this._utcDiffInMinutes).TotalHours * 10.0) / 10.0;
        }

        public int GetDatabaseAndUtcTimeDifferenceInMinutes()
        {
            return this._utcDiffInMinutes;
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
            // The custom value is returned without the offset, so when it is set this method and
            // GetDatabaseDateTime return the same value.
            return this.CustomDatabaseDateTime ?? DateTime.UtcNow;
        }

        public DateTime GetDatabaseDateTime()
        {
            return this.CustomDatabaseDateTime ?? DateTime.UtcNow.AddMinutes(this._utcDiffInMinutes);
        }

        public DateTime GetServiceMinDateTime()
        {
            return new DateTime(1900, 1, 1, 12, 0, 0);
        }

        public DateTime DatabaseToUtcDateTime(DateTime input)
        {
            return input.AddMinutes(-this._utcDiffInMinutes);
        }

        public DateTime UtcToDatabaseDateTime(DateTime input)
        {
            return input.AddMinutes(this._utcDiffInMinutes);
        }

        public DateTime GetDbHour(bool includeMinutes = true, bool includeSeconds = true, int addHours = 0)
        {
            var now = GetDatabaseDateTime();
            // addHours changes only the hour field, and the year, month and day come from the
            // unshifted time. At 23:30 with addHours = 1, the result is 00:30 on the same calendar
            // day.
            return new DateTime(now.Year, now.Month, now.Day, now.AddHours(addHours).Hour, includeMinutes?now.Minute:0, includeSeconds?now.Second:0);
        }

        public DateTime ConvertForLec(DateTime input, string table, string field)
        {
            // The table and field are ignored. Every value is shifted by the same offset, which
            // matches HasTableFieldsToConvertForLec returning false and the empty set of
            // unconverted fields.
            return this.DatabaseToUtcDateTime(input);
        }

        public DateTime ConvertFromLec(DateTime input, string table, string field)
        {
            return this.UtcToDatabaseDateTime(input);
        }

        public bool HasTableFieldsToConvertForLec(string table)
        {
            return false;
        }

        public string GetServiceIsoDateWithOffset()
        {
            var date = this.GetServiceDateTime();
            // DateTime.Now has Local kind, so K writes the local offset, such as +05:30. Seconds
            // are left out of the string.
            return $"{date:yyyy-MM-dd'T'HH:mmK}";
        }

        /// <summary>
        /// Recomputes the offset, for example after a time zone change, and leaves
        /// CustomDatabaseDateTime as it was.
        /// </summary>
        public void Reset()
        {
            Initialize();
        }

        public DateTime GetMaxDateTime()
        {
            return DateTime.MaxValue;
        }

        public DateTime GetBaseScheduleDateTime()
        {
            return new DateTime(1900, 1, 1, 12, 0, 0);
        }

        #endregion
    }
}
