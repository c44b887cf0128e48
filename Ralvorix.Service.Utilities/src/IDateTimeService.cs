using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Utilities
{
    /// <summary>
    /// Converts between service, database and UTC times; callers should not mix values taken from
    /// different clocks without these helpers.
    /// </summary>
    public interface IDateTimeService
    {
        /// <summary>
        /// Gets the service date and the UTC date time difference.
        /// </summary>
        double GetCurrentServiceAndUtcTimeDifference();

        /// <summary>
        /// Gets the database and the UTC date time difference.
        /// </summary>
        double GetDatabaseAndUtcTimeDifference();

        /// <summary>
        /// Gets the database and the UTC date time difference in minutes.
        /// </summary>
        int GetDatabaseAndUtcTimeDifferenceInMinutes();

        /// <summary>
        /// Fields listed here are left out of the Lec conversion done by ConvertForLec and
        /// ConvertFromLec.
        /// </summary>
        HashSet<string> GetDatabaseFieldsNotConvertedForLec();

        DateTime GetServiceDateTime();

        DateTime GetServiceDate();

        DateTime GetUtcDateTime();

        DateTime GetDatabaseDateTime();

        DateTime GetServiceMinDateTime();

        DateTime DatabaseToUtcDateTime(DateTime input);

        DateTime UtcToDatabaseDateTime(DateTime input);

        /// <summary>
        /// Optional flags decide whether minutes and seconds are kept; addHours shifts the result.
        /// </summary>
        DateTime GetDbHour(bool includeMinutes = true, bool includeSeconds = true, int addHours = 0);

        DateTime ConvertForLec(DateTime input, string table, string field);

        DateTime ConvertFromLec(DateTime input, string table, string field);

        string GetServiceIsoDateWithOffset();

        bool IsDateTimeField(string table, string field);

        /// <summary>
        /// Clears any state held by the implementation so later calls compute their offsets again.
        /// </summary>
        void Reset();

        DateTime GetMaxDateTime();
    }
}
