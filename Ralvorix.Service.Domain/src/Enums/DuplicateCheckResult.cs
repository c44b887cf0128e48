/*
 * Possible outcomes of a duplicate check, including which device kind matched.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum DuplicateCheckResult
    {
        Renamed,
        NoAction,
        Error,
        FoundWindows,
        FoundOT,
        FoundIoMT,
        LacksSnmpInfo
    }
}
