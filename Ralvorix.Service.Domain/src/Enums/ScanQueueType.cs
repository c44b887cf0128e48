/*
 * Unknown is 0, then the values jump to Rescan 2 through WakeOnLan 5.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum ScanQueueType
    {
        Unknown,
        Rescan = 2,
        ScanWithPing,
        ScanWithoutPing,
        WakeOnLan
    }
}
