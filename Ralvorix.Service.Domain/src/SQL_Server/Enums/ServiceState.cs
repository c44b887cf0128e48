/*
 * Service states one to seven, matching the order of the Windows service status codes.
 */
namespace Ralvorix.Service.Domain.SQL_Server.Enums
{
    public enum ServiceState
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }
}
