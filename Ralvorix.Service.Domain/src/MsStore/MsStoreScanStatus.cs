/*
 * Store scan outcomes; zero, the default value, means Succeeded.
 */
namespace Ralvorix.Service.Domain.MsStore
{
    public enum MsStoreScanStatus
    {
        Succeeded = 0,
        NotAvailable = 1,
        Failed = 2
    }
}
