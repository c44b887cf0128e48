using System;
using System.Data.SqlTypes;

namespace Ralvorix.Service.Utilities.Converters.Dates
{
    /// <summary>
    /// Normalizes dates in a way that they can be inserted into a SQL database.
    /// </summary>
    public class SqlDateNormalizer : IConverter<DateTime>, IConverter<DateTime?>
    {
        /// <summary>
        /// The minimum date supported in SQL
        /// </summary>
        public static readonly DateTime MinDate = (DateTime)SqlDateTime.MinValue;

        /// <summary>
        /// The maximum date supported in SQL
        /// </summary>
        public static readonly DateTime MaxDate = (DateTime)SqlDateTime.MaxValue;

        /// <summary>
        /// Converts a normal datetime object to a SQL normalized one.
        /// </summary>
        /// <param name="date">The date to convert.</param>
        /// <returns>The SQL-normalized date.</returns>
        public DateTime Convert(DateTime date)
        {
            // Out-of-range dates are clamped to SqlDateTime's limits, not rejected.
            if (date < MinDate) return MinDate;
            if (date > MaxDate) return MaxDate;
            return date;
        }

        /// <summary>
        /// Converts a normal datetime object to a SQL normalized one.
        /// </summary>
        /// <param name="obj">The date to convert.</param>
        /// <returns>The SQL-normalized date.</returns>
        public DateTime? Convert(DateTime? obj)
        {
            // Null passes through unchanged.
            return obj.HasValue ? new DateTime?(Convert(obj.Value)) : null;
        }

        /// <summary>
        /// Returns null if the <see cref="DateTime" /> object is outside the SQL norms, otherwise return the original <see cref="DateTime" /> object.
        /// </summary>
        /// <param name="obj">The date to convert.</param>
        /// <returns>The SQL-normalized date</returns>
        public DateTime? Verify(DateTime? obj)
        {
            if (!obj.HasValue) return null;
            if (obj < MinDate || obj > MaxDate) return null;

            return new DateTime?(obj.Value);
        }
    }
}
