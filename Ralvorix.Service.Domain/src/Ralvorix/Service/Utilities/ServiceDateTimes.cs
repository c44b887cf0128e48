using System;
using Ralvorix.Service.Utilities.Converters.Dates;

namespace Ralvorix.Service.Utilities
{
    /// <summary>
    /// Date limits of the service's stored dates.
    /// </summary>
    public static class ServiceDateTimes
    {
        /// <summary>
        /// The earliest date the database keeps.
        /// </summary>
        public static readonly DateTime Min = SqlDateNormalizer.MinDate;
    }
}
