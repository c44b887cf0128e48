/*
 * Scan progress states pinned to 1 through 9, so zero, the default, names no state.
 */
namespace Ralvorix.Service.Domain
{
    public enum ScanProgressType
    {
#pragma warning disable CS1591
        InQueue = 1,
        InProcess = 2,
        InIPQueue = 3,
        InIPProcess = 4,
        NoAction = 5,
        InInstallQueue = 6,
        InInstallProcess = 7,
        AlternativeScan = 8,
        LsAgentAndLsPush = 9
#pragma warning restore CS1591
    }
}
