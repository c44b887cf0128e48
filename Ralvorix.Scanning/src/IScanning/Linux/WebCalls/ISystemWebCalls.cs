/*
 * Defines the contract that gets total memory as a string through an IDataSource, by way of
 * HostRrd.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.WebCalls
{
    public interface ISystemWebCalls
    {
        string GetTotalMemoryWithHostRrd(IDataSource dataSource);
    }
}
