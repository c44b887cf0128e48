using Ralvorix.Service.Domain.DriverScanning;
using System.Collections.Generic;
using System.Management;

// ReSharper disable TooManyArguments
// ReSharper disable UnusedMember.Global
namespace Ralvorix.Scanning.Windows.DriverScanning
{
    /// <summary>
    /// Each scan returns an empty collection, not an exception, when nothing is found or an error
    /// occurs.
    /// </summary>
    public interface IDriverScanner
    {
        /// <summary>
        /// Scan the SystemDriver WMI class of the underlying device
        /// </summary>
        /// <param name="target">
        /// The scanning target</param>
        /// <param name="serverName">
        /// The server name</param>
        /// <returns>
        /// Empty collection if no results found or an error occurs. A list of SystemDrivers.</returns>
        IEnumerable<SystemDriver> ScanSystemDrivers(
            WmiScanningTarget target,
            string serverName = ".");

        /// <summary>
        /// Scan the SystemDriverPnpEntity WMI class of the underlying device
        /// </summary>
        /// <param name="target">
        /// The scanning target</param>
        /// <param name="serverName">
        /// The server name</param>
        /// <returns>
        /// Empty collection if no results found or an error occurs. A list of SystemDriverPnpEntities.</returns>
        IEnumerable<SystemDriverPnpEntity> ScanSystemDriverPnPEntities(
            WmiScanningTarget target, 
            string serverName = ".");

        /// <summary>
        /// Scan the PrinterDriverDevice WMI class of the underlying device
        /// </summary>
        /// <param name="target">
        /// The scanning target</param>
        /// <param name="serverName">
        /// The server name</param>
        /// <returns>
        /// Empty collection if no results found or an error occurs. A list of PrinterDriverDevices.</returns>
        IEnumerable<PrinterDriverDevice> ScanDriverForDevice(
            WmiScanningTarget target,
            string serverName = ".");

        /// <summary>
        /// Scan the PrinterDriver WMI class of the underlying device
        /// </summary>
        /// <param name="target">
        /// The scanning target</param>
        /// <param name="serverName">
        /// The server name</param>
        /// <returns>
        /// Empty collection if no results found or an error occurs. A list of PrinterDrivers.</returns>
        IEnumerable<PrinterDriver> ScanPrinterDrivers(
            WmiScanningTarget target,
            string serverName = ".");

        /// <summary>
        /// Scan the  Win32_PnPSignedDriver WMI class of the underlying device
        /// </summary>
        /// <param name="target">
        /// The scanning target</param>
        /// <param name="serverName">
        /// The server name</param>
        /// <returns>
        /// Empty collection if no results found or an error occurs. A list of PnpSignedDrivers.</returns>
        IEnumerable<PnpSignedDriver> ScanPnpSignedDrivers(
            WmiScanningTarget target,
            string serverName = ".");

        /// <summary>
        /// Fills in a printer driver list that has already been scanned, using registry data read
        /// through the given scope and connection options.
        /// </summary>
        IEnumerable<PrinterDriver> CompletePrinterDriverDataInListWithRegistryData(
            List<PrinterDriver> printerDataList, ManagementScope scope, ConnectionOptions connectionOptions);

    }
}
