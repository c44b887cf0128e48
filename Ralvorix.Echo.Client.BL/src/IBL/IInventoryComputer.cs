/*
 * Runs an inventory scan either locally or through a given data source; EchoClient uses a shell
 * data source on systems other than Windows.
 */
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Echo.Client.IBL
{
    public interface IInventoryComputer
    {
        IComputerScanResult ScanComputer();

        IComputerScanResult ScanComputer(DataSource dataSource);

        IComputerScanResult ScanComputer(DataSource dataSource, DeprecatedDataSource deprecatedDataSource);
    }
}
