namespace Ralvorix.Service.Domain.ScanSchedules
{
    /// <summary>
    /// Marks a scan schedule kind that a scanning target can carry.
    /// </summary>
    public interface IScanSchedule
    {
    }
}
