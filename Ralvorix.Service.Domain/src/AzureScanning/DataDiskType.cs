/*
 * Disk kinds numbered 0 to 3, with None as the default zero value.
 */
namespace Ralvorix.Service.Domain.AzureScanning
{
    public enum DataDiskType
    {
        None,
        Os,
        Managed,
        Unmanaged
    }
}
