/*
 * Keeps DateTime values inside the range that SqlDateTime can hold. Convert clamps out-of-range
 * values to the nearest bound, while Verify turns them into null.
 */
using System;
using System.Data.SqlTypes;

namespace Ralvorix.Service.Utilities.Converters.Dates
{
    public class SqlDateNormalizer : IConverter<DateTime>, IConverter<DateTime?>
    {
        /// <summary>
        /// Both bounds come from SqlDateTime and are shared by the clamping overloads and by
        /// Verify.
        /// </summary>
        public static readonly DateTime MinDate = (DateTime)SqlDateTime.MinValue;
        public static readonly DateTime MaxDate = (DateTime)SqlDateTime.MaxValue;

        public DateTime Convert(DateTime date)
        {
            if (date < MinDate) return MinDate;
            if (date > MaxDate) return MaxDate;
            return date;
        }

        /// <summary>
        /// The nullable overload clamps non-null values like the non-nullable one; use Verify to null
        /// out-of-range dates.
        /// </summary>
        public DateTime? Convert(DateTime? obj)
        {
            if (obj == null) return null;
            return Convert(obj.Value);
        }

        /// <summary>
        /// Gives null for null input or for any date outside MinDate to MaxDate. The bounds
        /// themselves are inside the range and are returned unchanged.
        /// </summary>
        public DateTime? Verify(DateTime? obj)
        {
            if (obj == null) return null;
            if (obj.Value < MinDate || obj.Value > MaxDate) return null;
            return obj.Value;
        }
    }
}
