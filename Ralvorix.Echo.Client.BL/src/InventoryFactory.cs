/*
 * Builds the scanner object that matches the operating system the agent is running on. The
 * constructor takes the scanning services and checks that none is null, and every Windows result
 * gets them. The Linux path only gets the configuration, and the Mac path gets nothing. The OS is
 * detected again on each call, and on Windows a full computer scan runs before the object is
 * returned, so the call can be slow.
 */
using System;
using Ralvorix.Echo.Client.BL.OsDetection;
using Ralvorix.Echo.Client.BL.Scanning;
using Ralvorix.Echo.Client.BL.Scanning.Model.Linux;
using Ralvorix.Echo.Client.BL.Scanning.Model.Mac;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Scanning.Windows;
using Ralvorix.IScanning.MsStore;
using Ralvorix.Scanning.Windows.CertificateScanning;
using Ralvorix.Scanning.Windows.DriverScanning;
using Ralvorix.IScanning.Windows.FirewallScanning;
using Ralvorix.Service.Logging;

namespace Ralvorix.Echo.Client.BL
{
    public class InventoryFactory
    {
        private readonly IConfigSettings _configSettings;
        private readonly IDriverScanner _driverScanner;
        private readonly ICertificateScanningService _certificateScanningService;
        private readonly IMsStoreScanningManager _msStoreScanningManager;
        private readonly IFirewallManager _firewallManager;

        public InventoryFactory(IConfigSettings configSettings, IDriverScanner driverScanner, ICertificateScanningService certificateScanningService, IMsStoreScanningManager msStoreScanningManager, IFirewallManager firewallManager)
        {
            // Rejecting nulls here means a missing dependency fails when the factory is built, not
            // later in the middle of a scan.
            _configSettings = configSettings ?? throw new ArgumentNullException(nameof(configSettings));
            _driverScanner = driverScanner ?? throw new ArgumentNullException(nameof(driverScanner));
            _certificateScanningService = certificateScanningService ?? throw new ArgumentNullException(nameof(certificateScanningService));
            _msStoreScanningManager = msStoreScanningManager ?? throw new ArgumentNullException(nameof(msStoreScanningManager));
            _firewallManager = firewallManager ?? throw new ArgumentNullException(nameof(firewallManager));
        }

        /// <summary>
        /// Returns null when the OS family is not recognised, after logging an error, so callers
        /// must check the result.
        /// </summary>
        public IInventoryComputer GetInventoryComputer()
        {
            var operatingSystemDetector = new OperatingSystemDetector();
            var os = operatingSystemDetector.GetOperatingSystem();
            switch (os.Os)
            {
                case OperatingSystemFamily.Windows:
#pragma warning disable CA1416 // We are explicitly using this adapter for windows
                    var scanReader = new ComputerScanReader();
                    // The `as` cast gives null rather than throwing if the scan result is not a
                    // WindowsScan, and that null is passed on as it is.
                    var windowsScan = scanReader.ScanComputer() as WindowsScan;
                    return new WindowsInventoryComputer(windowsScan, _configSettings, _driverScanner, _certificateScanningService, _msStoreScanningManager, _firewallManager, null);
#pragma warning restore CA1416
                case OperatingSystemFamily.Linux:
                    // Linux gets only the configuration; the Windows-specific scanners are not
                    // passed.
                    return new LinuxInventoryComputer(_configSettings);
                case OperatingSystemFamily.Mac:
                    return new MacInventoryComputer();
                default:
                    Logger.Error("Operating System not detected");
                    return null;
            }
        }
    }
}
