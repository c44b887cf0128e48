/*
 * DoNotScan aliases Disabled at 0, so the two compare equal; the other modes run 1 to 6.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum ScanItemMode
    {
        Disabled = 0,
        ScanserverAndLsAgent = 1,
        LsAgentOnly = 2,
        ScanserverOnly = 3,
        DoNotScan = Disabled,
        Enabled = 4,
        Trial = 5,
        NotAvailable = 6
    }
}
