namespace Ralvorix.Service.Domain.ScanSchedules
{
    /// <summary>
    /// A scan schedule that does not specify a schedule.
    /// </summary>
    public class EmptyScanSchedule : IScanSchedule
    {
    }
}
