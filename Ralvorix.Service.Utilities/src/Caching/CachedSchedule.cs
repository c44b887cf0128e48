/*
 * Caches a weekly scan schedule read from one DataRow and decides whether a scan is due.
 * Subclasses supply column-name prefixes and suffixes. The constructor joins them with day
 * abbreviations, as in prefix + "Mon" + suffix, and reads each day's enabled flag. For enabled
 * days it keeps the time of day from the matching schedule column. IsScheduledNow compares a given
 * moment against that day's slot, LastScan and the ScanNow override.
 */
using System;
using System.Data;

namespace Ralvorix.Service.Utilities.Caching
{
    public abstract class CachedSchedule
    {
        private DateTime? lastScan;
        private readonly bool scanNow;
        /// <summary>
        /// Indexed by (int)DayOfWeek, so Sunday is slot 0 and Saturday slot 6; a null slot means no
        /// scan that day.
        /// </summary>
        private readonly TimeSpan?[] schedule = new TimeSpan?[7];

        protected abstract string EnabledColumnNamePrefix { get; }

        protected abstract string EnabledColumnNameSuffix { get; }

        protected abstract string ScheduleColumnNamePrefix { get; }

        protected abstract string ScheduleColumnNameSuffix { get; }

        protected CachedSchedule(DataRow row, DateTime? lastScan, bool scanNow)
        {
            // A day whose flag is false leaves its slot null, even if a time is stored in its
            // schedule column.
            var monday = Utils.FixDbNull<bool>(row[EnabledColumnNamePrefix + "Mon" + EnabledColumnNameSuffix]);
            var tuesday = Utils.FixDbNull<bool>(row[EnabledColumnNamePrefix + "Tue" + EnabledColumnNameSuffix]);
            var wednesday = Utils.FixDbNull<bool>(row[EnabledColumnNamePrefix + "Wed" + EnabledColumnNameSuffix]);
            var thursday = Utils.FixDbNull<bool>(row[EnabledColumnNamePrefix + "Thu" + EnabledColumnNameSuffix]);
            var friday = Utils.FixDbNull<bool>(row[EnabledColumnNamePrefix + "Fri" + EnabledColumnNameSuffix]);
            var saturday = Utils.FixDbNull<bool>(row[EnabledColumnNamePrefix + "Sat" + EnabledColumnNameSuffix]);
            var sunday = Utils.FixDbNull<bool>(row[EnabledColumnNamePrefix + "Sun" + EnabledColumnNameSuffix]);

            if (monday)
                this.schedule[(int)DayOfWeek.Monday] = Utils.FixDbNullDateTime(row[ScheduleColumnNamePrefix + "Mon" + ScheduleColumnNameSuffix]).TimeOfDay;

            if (tuesday)
                this.schedule[(int)DayOfWeek.Tuesday] = Utils.FixDbNullDateTime(row[ScheduleColumnNamePrefix + "Tue" + ScheduleColumnNameSuffix]).TimeOfDay;

            if (wednesday)
                this.schedule[(int)DayOfWeek.Wednesday] = Utils.FixDbNullDateTime(row[ScheduleColumnNamePrefix + "Wed" + ScheduleColumnNameSuffix]).TimeOfDay;

            if (thursday)
                this.schedule[(int)DayOfWeek.Thursday] = Utils.FixDbNullDateTime(row[ScheduleColumnNamePrefix + "Thu" + ScheduleColumnNameSuffix]).TimeOfDay;

            if (friday)
                this.schedule[(int)DayOfWeek.Friday] = Utils.FixDbNullDateTime(row[ScheduleColumnNamePrefix + "Fri" + ScheduleColumnNameSuffix]).TimeOfDay;

            if (saturday)
                this.schedule[(int)DayOfWeek.Saturday] = Utils.FixDbNullDateTime(row[ScheduleColumnNamePrefix + "Sat" + ScheduleColumnNameSuffix]).TimeOfDay;

            if (sunday)
                this.schedule[(int)DayOfWeek.Sunday] = Utils.FixDbNullDateTime(row[ScheduleColumnNamePrefix + "Sun" + ScheduleColumnNameSuffix]).TimeOfDay;

            this.LastScan = lastScan;
            this.scanNow = scanNow;
        }

        public DateTime? LastScan
        {
            get { return lastScan; }
            protected set { lastScan = value; }
        }

        /// <summary>
        /// Fixed at construction; when true, IsScheduledNow reports due regardless of the weekly
        /// slots.
        /// </summary>
        public bool ScanNow => this.scanNow;

        public TimeSpan? GetSchedule(DayOfWeek day)
        {
            return this.schedule[(int)day];
        }

        /// <summary>
        /// Example with a Monday slot of 09:00 and now at Monday 10:00: a scan is due if LastScan
        /// is null, on an earlier date, or Monday 08:30. It is not due if LastScan is Monday 09:15,
        /// because today's window has already run. Before 09:00 a scan is never due unless ScanNow
        /// is set.
        /// </summary>
        public bool IsScheduledNow(DateTime now)
        {
            if (ScanNow)
                return true;

            var todaysSchedule = this.GetSchedule(now.DayOfWeek);

            // not scheduled
            if (todaysSchedule == null || todaysSchedule > now.TimeOfDay)
                return false;

            // never been scanned
            if (LastScan == null)
                return true;

            // last scanned on a previous date
            if (LastScan.Value.Date < now.Date)
                return true;

            // last scanned on this date, but before the scheduling window has opened
            if (LastScan.Value.Date == now.Date && LastScan.Value.TimeOfDay < todaysSchedule)
                return true;

            // Also reached when LastScan falls on a later date than now, which suppresses scans
            // until now's date passes it.
            return false;
        }

    }
}
