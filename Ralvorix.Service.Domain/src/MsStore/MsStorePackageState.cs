/*
 * Store package states; Uninstalled aliases NotInstalled, so both equal one.
 */
namespace Ralvorix.Service.Domain.MsStore
{
    public enum MsStorePackageState
    {
        Installed = 0,
        NotInstalled = 1,
        Unknown = 2,
        Uninstalled = NotInstalled
    }
}
