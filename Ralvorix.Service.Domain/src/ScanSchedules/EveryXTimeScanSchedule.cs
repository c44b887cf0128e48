namespace Ralvorix.Service.Domain.ScanSchedules
{
    /// <summary>
    /// A scan schedule that is set to happen every date time value.
    /// </summary>
    public class EveryXTimeScanSchedule : IScanSchedule
    {
        /// <summary>
        /// Amount paired with the unit or kind named in EveryX.
        /// </summary>
        public decimal EveryXvalue { get; set; }
        public string EveryX { get; set; }
    }
}
