/*
 * The three triggers are numbered from 1, so a default of 0 matches none of them.
 */
namespace Ralvorix.Service.Utilities.BaseClasses
{
    public enum ScheduleType
    {
        RunNow = 1,
        AfterScan = 2,
        OnSchedule = 3
    }
}
