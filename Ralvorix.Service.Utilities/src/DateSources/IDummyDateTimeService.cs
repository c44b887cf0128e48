/*
 * Holds an optional DateTime named as a custom database time, which may be null.
 */
using System;

namespace Ralvorix.Service.Utilities.DateSources
{
    public interface IDummyDateTimeService
    {
        DateTime? CustomDatabaseDateTime { get; set; }
    }
}
