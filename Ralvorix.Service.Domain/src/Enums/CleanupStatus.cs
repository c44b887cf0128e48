/*
 * Cleanup states pinned as Stopped 0, Running 1 and Error 2.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum CleanupStatus
    {
#pragma warning disable CS1591
        Stopped = 0,
        Running = 1,
        Error = 2
#pragma warning restore CS1591
    }
}
