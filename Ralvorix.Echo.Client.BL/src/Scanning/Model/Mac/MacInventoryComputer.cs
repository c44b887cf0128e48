/*
 * Runs a full local Mac scan and returns its result tagged as a computer scan result. Each call
 * builds a new MacAsset and a MacScanning over the given data source, wired with commands,
 * validators, a plist helper and firewall scanning. A single helper instance is shared by the
 * scanner and the firewall scanner, and across all calls.
 */
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Mac;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.Mac;
using Ralvorix.Service.Domain.Scanning.Enums;
using ScanType = Ralvorix.Service.Domain.Scanning.Enums.ScanType;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Plist;

namespace Ralvorix.Echo.Client.BL.Scanning.Model.Mac;

public class MacInventoryComputer : IInventoryComputer
{
    private readonly MacScanningHelperFunctions _macScanningHelperFunctions = new ();

    public IComputerScanResult ScanComputer()
    {
        throw new System.NotSupportedException();
    }

    public IComputerScanResult ScanComputer(DataSource dataSource)
    {
        MacScanResult result;

        MacAsset asset = new();

        MacScanning scanner =
            new(dataSource,
                new MacCommands(dataSource,
                    new MacCommandValidators(),
                    new PlistHelper()),
                _macScanningHelperFunctions,
                new MacOsFirewallScanning(_macScanningHelperFunctions));

        try
        {
            result = scanner.ScanMacintoshLocal(asset, ScanType.FullScan);
        }
        catch (System.Exception e)
        {
            // Logs the exception, then rethrows it with a bare throw so the original stack trace
            // is kept.
            Logger.Error(e);
            throw;
        }

        result.ScanResultType = ScanResultType.ScanComputerResult;

        return result;
    }

    public IComputerScanResult ScanComputer(DataSource dataSource, DeprecatedDataSource deprecatedDataSource)
    {
        // Ignores the deprecated data source and delegates to the single-source overload.
        return ScanComputer(dataSource);
    }
}
