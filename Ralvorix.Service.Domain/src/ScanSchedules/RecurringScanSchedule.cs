using Ralvorix.Service.Utilities;

namespace Ralvorix.Service.Domain.ScanSchedules
{
    /// <summary>
    /// A scan schedule where you can specify waittime and minutes
    /// </summary>
    public class RecurringScanSchedule : ScanScheduleBase
    {
        /// <summary>
        /// The day times start from the service clock's current time.
        /// </summary>
        public RecurringScanSchedule(IDateTimeService dateTimeService)
            : base(dateTimeService)
        {
        }

        /// <summary>
        /// The day times start from ServiceDateTimes.Min.
        /// </summary>
        public RecurringScanSchedule()
            : base()
        {
        }

        public bool Recurring { get; set; }
        public int Waittime { get; set; }
        /// <summary>
        /// True means Waittime counts minutes, and false means hours.
        /// </summary>
        public bool Minutes { get; set; }
    }
}
