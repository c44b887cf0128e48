/*
 * Marks records that carry a scan schedule id, settable through the interface.
 */
namespace Ralvorix.Service.Domain.ScanSchedules
{
    public interface IHasScheduleId
    {
        int ScheduleId { get; set; }
    }
}
