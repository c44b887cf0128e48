/*
 * Collects a local Windows inventory. ScanComputer first runs the Windows cluster scan on its own.
 * It then runs dozens of independent scans through Parallel.Invoke, at most four at a time, and
 * ShouldScanItem checks each one against the configured item modes. Typed results such as
 * software, registry data, certificates, firewall rules and Hyper-V and cluster logs go to
 * separate properties of a WindowsScanResult. WQL query results are keyed by Section in a locked
 * SectionData dictionary that becomes WmiData. Most Get helpers choose their WQL column list from
 * the OS flags on the shared WindowsScan. Static helpers handle change detection against a
 * compressed per-section file, WMI datetime formatting and Internet Explorer filtering.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Threading.Tasks;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using Ralvorix.Echo.Client.BL.Scanning.Windows;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Client.Tools;
using MyStrings = Ralvorix.Service.Utilities.Strings.MyStrings;
using Ralvorix.Echo.Shared.Tools;
using Ralvorix.Scanning.Helper;
using Ralvorix.Scanning.Windows.CertificateScanning;
using Ralvorix.Scanning.Windows.DriverScanning;
using Ralvorix.Scanning.Windows.HyperVScanning;
using Ralvorix.Scanning.Windows.Wmi;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.DriverScanning;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.HyperV;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Domain.Wmi;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.Credentials;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.DateSources;
using Ralvorix.Service.Utilities.ELinq;
using Ralvorix.Service.Utilities.Exceptions;
using Ralvorix.IScanning.MsStore;
using Ralvorix.IScanning.Windows.FirewallScanning;
using Ralvorix.Service.Domain.WindowsCluster;
using Ralvorix.Scanning.Windows.FirewallScanning;

#endregion

namespace Ralvorix.Echo.Client.BL.Scanning
{
    /// <summary>
    /// Performs a windows inventory scan, handling seperate parts of wmi in several methods. The results are collected in a Dictionary.
    /// </summary>
    public class WindowsInventoryComputer : IInventoryComputer
    {
        /// <summary>
        /// Facts about this machine that nearly every query builder reads: OS version flags,
        /// product type, service pack, bias and computer name. ScanComputer also stores it as
        /// result.BasicScan.
        /// </summary>
        private readonly WindowsScan                       _computerScan;
        /// <summary>
        /// Supplies ScannedItemIntervals, which ShouldScanItem reads to switch each item on or off.
        /// It is also passed to the registry and file scanners.
        /// </summary>
        private readonly IConfigSettings                   _configSettings;
        /// <summary>
        /// Source of the system, PnP, printer and device driver records that the driver helpers
        /// flatten into ScanCollections by reflection.
        /// </summary>
        private readonly IDriverScanner                    _driverScanner;
        /// <summary>
        /// Used by GetWindowsCertificates to scan certificates through WMI and the registry for
        /// this computer name.
        /// </summary>
        private readonly ICertificateScanningService       _certificateScanningService;
        /// <summary>
        /// Handed to GetAllSoftware together with the shared scope and options, so the software
        /// item can include store apps.
        /// </summary>
        private readonly IMsStoreScanningManager           _msStoreScanningManager;
        private readonly IFirewallManager                  _firewallManager;
        /// <summary>
        /// Used only by FileFound to expand path variables. ScanComputer creates a separate
        /// RegistryConfigManager for the registry items of each scan.
        /// </summary>
        private readonly Windows.RegistryConfigManager      _registryConfigManager;
        /// <summary>
        /// Asked by CleanupInternetExplorerIfNeeded whether Internet Explorer is present, and only
        /// after its OS and software-list checks pass.
        /// </summary>
        private readonly IInternetExplorerCapabilityProbe  _ieCapabilityProbe;
        /// <summary>
        /// FilterInternetExplorerSoftware matches this text as a case-sensitive substring of
        /// SoftwareName.
        /// </summary>
        private const    string                             InternetExplorer11 = "Internet Explorer 11";
        /// <summary>
        /// Single static instance, used only by SectionNeedsUpdate to compress section XML before
        /// writing it to disk.
        /// </summary>
        private static readonly IFileSystem                 FileSystem = new FileSystem();


        /// <summary>
        /// Creates an instance of the WindowsInventoryComputer performing an inventory scan for a Windows-based system
        /// </summary>
        /// <param name="computerScan"></param>
        /// <param name="assetConfig"></param>
        /// <param name="driverScanner"></param>
        /// <param name="ieCapabilityProbe">IE presence probe. Default: InternetExplorerCapabilityProbe.</param>
        public WindowsInventoryComputer(
            WindowsScan                      computerScan,
            IConfigSettings                  assetConfig,
            IDriverScanner                   driverScanner,
            ICertificateScanningService      certificateScanningService,
            IMsStoreScanningManager          msStoreScanningManager,
            IFirewallManager                 firewallManager,
            IInternetExplorerCapabilityProbe ieCapabilityProbe = null)
        {
            // Every dependency except the IE probe is mandatory. Passing null for any of them
            // fails construction with ArgumentNullException before a field is assigned, so no
            // instance can hold a null scanner.
            _computerScan                 = computerScan                 ?? throw new ArgumentNullException(nameof(computerScan));
            _configSettings               = assetConfig                  ?? throw new ArgumentNullException(nameof(assetConfig));
            _driverScanner                = driverScanner                ?? throw new ArgumentNullException(nameof(driverScanner));
            _certificateScanningService   = certificateScanningService   ?? throw new ArgumentNullException(nameof(certificateScanningService));
            _msStoreScanningManager       = msStoreScanningManager       ?? throw new ArgumentNullException(nameof(msStoreScanningManager));
            _firewallManager              = firewallManager              ?? throw new ArgumentNullException(nameof(firewallManager));
            _ieCapabilityProbe            = ieCapabilityProbe            ?? new InternetExplorerCapabilityProbe();
            _registryConfigManager        = new Windows.RegistryConfigManager();
        }

        /// <summary>
        /// Checks if the section needs to be updated since the previous scan by comparing to the existing scandata
        /// Excluded are files/cases that don't contain any info
        /// </summary>
        /// <param name="currentXml"></param>
        /// <param name="section"></param>
        /// <returns></returns>
        public static bool SectionNeedsUpdate(string currentXml, string section)
        {
            // Any failure inside the try lands in the catch and reports true, so the caller treats
            // the section as changed. Failures include a missing permission, undecodable stored
            // data or a failed write.
            try
            {
                // The file sits in an Inventory folder under the application base directory, one
                // file per section. For section "OS" the path is BaseDirectory +
                // "Inventory\OS.db".
                var    inventoryDir  = AppDomain.CurrentDomain.BaseDirectory + @"Inventory\";
                string inventoryFile = inventoryDir + section + ".db";

                if (System.IO.File.Exists(inventoryFile))
                {
                    // The stored file holds the previous XML in compressed form. It is decoded
                    // back to a string so it can be compared with currentXml by ordinary string
                    // equality.
                    string oldXml = MyStrings.DecodeCompressedStream(new MemoryStream(System.IO.File.ReadAllBytes(inventoryFile)));

                    // Identical content returns false and leaves the stored file untouched, so the
                    // baseline stays the same.
                    if (oldXml == currentXml)
                        return false;

                    // Changed content overwrites the stored copy before returning true. The next
                    // call therefore compares against this scan, not an older one.
                    System.IO.File.WriteAllBytes(inventoryFile, FileSystem.Zip(currentXml));
                    return true;
                }
                // First sighting of this section: the folder is created if absent and the baseline
                // is written. The first call for a section counts as an update.
                Directory.CreateDirectory(inventoryDir);
                System.IO.File.WriteAllBytes(inventoryFile, FileSystem.Zip(currentXml));
                return true;
            }
            catch (Exception)
            {
                return true;
            }
        }

        #region IInventoryComputer Members

        /// <summary>
        /// Reads this machine's cluster Hyper-V logs with no lower time bound, up to the current
        /// local time and without explicit credentials. scanningErrors is handed to the scanner. In
        /// ScanComputer it is the same list the Hyper-V log item receives.
        /// </summary>
        public List<WindowsClusterLog> ScanWindowsClusterLogs(ref List<string> scanningErrors)
        {
            // Stays null if the scanner call throws. If the copy loop throws instead, the list
            // already fetched is returned with MessageContent filled only for the entries before
            // the failure.
            List<WindowsClusterLog> clusterHyperVLogs = null;
            try
            {
                HyperVManager hyperVManager = new HyperVManager();
                clusterHyperVLogs = hyperVManager.ScanWindowsClusterHyperVLog(Environment.MachineName, startTime: null, endTime: DateTime.Now, credential: null, scanningErrors: scanningErrors).ToList();
                if (clusterHyperVLogs != null)
                {
                    foreach (var log in clusterHyperVLogs)
                    {
                        // Copies the text of the nested NtlogMessage into the flat MessageContent
                        // property. Each entry needs a non-null NtlogMessage, or the loop stops
                        // and falls into the catch.
                        log.MessageContent = log.NtlogMessage.Message;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so ScanComputer receives null or a partial
                // list instead of an exception.
                Logger.Error($"Error while getting Windows Cluster Hyper-V Logs: {e.Message}");
            }

            return clusterHyperVLogs;

        }

        /// <summary>
        /// Same flow as ScanWindowsClusterLogs, but it reads the host's Hyper-V logs. ScanComputer
        /// calls it from its ScanHyperVLogs item inside the parallel block.
        /// </summary>
        public List<HyperVLog> ScanHyperVLogs(ref List<string> scanningErrors)
        {
            // Null if the scanner throws. If the copy loop fails part-way, the fetched list comes
            // back with only the earlier entries completed.
            List<HyperVLog> hyperVLogs = null;
            try
            {
                HyperVManager hyperVManager = new HyperVManager();
                hyperVLogs = hyperVManager.ScanHyperVLogs(Environment.MachineName, startTime: null, endTime: DateTime.Now, credential: null, scanningErrors: scanningErrors).ToList();
                if (hyperVLogs != null)
                {
                    foreach (var log in hyperVLogs)
                    {
                        log.MessageContent = log.NtlogMessage.Message;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Error while getting Hyper-V Logs: {e.Message}");
            }

            return hyperVLogs;

        }

        /// <summary>
        /// Ignores both data source arguments and scans the local machine through the parameterless
        /// overload.
        /// </summary>
        public IComputerScanResult ScanComputer(DataSource dataSource, DeprecatedDataSource deprecatedDataSource)
        {
            return ScanComputer();
        }

        /// <summary>
        /// Ignores the data source argument and delegates to the parameterless scan of the local
        /// machine.
        /// </summary>
        public IComputerScanResult ScanComputer(DataSource dataSource)
        {
            return ScanComputer();
        }

        /// <summary>
        /// Builds one WindowsScanResult per call. Exceptions from the items are logged, and
        /// whatever the finished items produced is still returned. Callers must therefore accept
        /// null properties and missing or null-valued sections.
        /// </summary>
        public IComputerScanResult ScanComputer()
        {
            // A fresh RegistryConfigManager shared by all registry-based items of this scan and by
            // the autorun check.
            var registryConfigManager = new Windows.RegistryConfigManager();
            var result                = new WindowsScanResult { BasicScan = _computerScan };
            // The locked dictionary that every parallel WMI item writes into. It is attached to
            // the result as WmiData after the try block.
            var wmiData               = new SectionData();
            // PacketPrivacy asks WMI for signed and encrypted calls. The same options object goes
            // to every scanner below that takes a scope.
            var connectionOptions     = new ConnectionOptions { Authentication = AuthenticationLevel.PacketPrivacy, Locale = "MS_409" };
            // Scope on the local cimv2 namespace. It is shared by the software, SQL Server,
            // certificate, printer driver, cluster and firewall scans, and nothing here connects
            // it directly.
            var scope                 = new ManagementScope(@"\\localhost\root\cimv2", connectionOptions);
            try
            {
                var wmiSqlServerManager = new Ralvorix.Scanning.Windows.Wmi.WmiSqlServerManager();
                // Error list shared by the cluster log scan and the Hyper-V log item of this run.
                var scanningErrors = new List<string>();
                // The cluster scan runs before the parallel block because the WindowsClusters and
                // WindowsClusterLogs items only copy its outcome. A null cluster leaves both of
                // those properties null.
                var (windowsCluster, windowsClusterHyperVLogs) = WindowsClusterScanning(scope, connectionOptions, ref scanningErrors);


                // Runs all items below, at most four concurrently, and waits for them. If any item
                // throws, Parallel.Invoke raises an AggregateException, which the catch logs. Each
                // typed item writes a different property of result, so no two items assign the
                // same one.
                Parallel.Invoke(
                    new ParallelOptions { MaxDegreeOfParallelism = 4 },
                    () => result.SoftwareList           = ShouldScanItem(_configSettings, WaitTimeType.Software)                  ? registryConfigManager.GetAllSoftware(_configSettings, _computerScan, _msStoreScanningManager, scope, connectionOptions)      : null,
                    () => result.ScanFileInfo           = ShouldScanItem(_configSettings, WaitTimeType.ScanFileinfo)              ? LSFile.GetFiles(_configSettings)                                                                                              : null,
                    () => result.RegistryInfo           = ShouldScanItem(_configSettings, WaitTimeType.Registry)                  ? registryConfigManager.GetRegistry(_configSettings, _computerScan)                                                             : null,
                    () => result.SerialNumbers          = ShouldScanItem(_configSettings, WaitTimeType.Serialnumbers)             ? registryConfigManager.GetSerialNumbers(_configSettings, _computerScan)                                                        : null,
                    () => result.Monitors               = ShouldScanItem(_configSettings, WaitTimeType.Monitors)                  ? registryConfigManager.GetMonitorSerial(_configSettings, _computerScan)                                                        : null,
                    () => result.MappedDrives           = ShouldScanItem(_configSettings, WaitTimeType.Mappeddrives)              ? registryConfigManager.Getmappeddrives(_configSettings, _computerScan)                                                         : null,
                    () => result.ActiveX                = ShouldScanItem(_configSettings, WaitTimeType.Activex)                   ? registryConfigManager.LSIEActiveX(_configSettings, _computerScan)                                                             : null,
                    () => result.IeExtensions           = ShouldScanItem(_configSettings, WaitTimeType.Ieextensions)              ? registryConfigManager.LSIEExtensions(_configSettings, _computerScan)                                                          : null,
                    () => result.IeBars                 = ShouldScanItem(_configSettings, WaitTimeType.Iebars)                    ? registryConfigManager.LSIEBars(_configSettings, _computerScan)                                                                : null,
                    () => result.IeBrowserObjectHelpers = ShouldScanItem(_configSettings, WaitTimeType.Iebho)                     ? registryConfigManager.LSIEBHO(_configSettings, _computerScan)                                                                 : null,
                    () => result.UsersInGroup           = ShouldScanItem(_configSettings, WaitTimeType.Usersingroups)             ? _computerScan.IsDomainController                                  ? null : WMI.GetTheUsersAndGroups(_computerScan)                     : null,
                    () => result.SqlServers             = ShouldScanItem(_configSettings, WaitTimeType.Sqlscans)                  ? wmiSqlServerManager.ScanSqlServers(scope, connectionOptions)                                                                  : null,
                    () => result.SharePermissions       = ShouldScanItem(_configSettings, WaitTimeType.Sharepermissions)          ? WMI.GetSharePermissions()                                                                                                     : null,
                    () => result.UsbDevices             = ShouldScanItem(_configSettings, WaitTimeType.UsbDevices)                ? WMI.GetUSBDevices()                                                                                                           : null,
                    () => result.WindowsCertificates    = ShouldScanItem(_configSettings, WaitTimeType.WindowsCertificates)       ? GetWindowsCertificates(scope, connectionOptions)                                                                              : null,
                    () => result.HyperVLogs             = ShouldScanItem(_configSettings, WaitTimeType.ScanHyperVLogs)            ? ScanHyperVLogs(ref scanningErrors)                                                                                                                                                          : null,
                    () => result.WindowsClusters        = windowsCluster       is not null  ? new List<WindowsCluster> { windowsCluster } : null,
                    () => result.WindowsClusterLogs     = windowsCluster       is not null  ? windowsClusterHyperVLogs                                                                                                                 : null,
                    () => result.FirewallRules          = ShouldScanItem(_configSettings, WaitTimeType.Firewall_rules)            ? GetFirwallRules(scope, connectionOptions)                                                                                                                                                   : null,
                    () =>
                    {
                        // Every block from here follows one pattern: if its WaitTimeType is
                        // Enabled or Trial, the helper's result is stored under its own Section
                        // through the locked SectionData.Add. A null result is stored as a null
                        // value. All keys here are distinct, and a repeated key would make the
                        // base Add throw ArgumentException.
                        if (ShouldScanItem(_configSettings, WaitTimeType.Process))
                            wmiData.Add(Section.PROCESS, GetProcess());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Memory))
                            wmiData.Add(Section.MEMORY, GetMemory());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Memoryarray))
                            wmiData.Add(Section.MEMORYARRAY, GetMemoryarray());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Systemenclosure))
                            wmiData.Add(Section.SYSTEMENCLOSURE, GetSystemenClosure());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Services))
                            wmiData.Add(Section.SERVICES, GetServices());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Desktopmon))
                            wmiData.Add(Section.DESKTOPMON, GetDesktopMon());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Desktop))
                            wmiData.Add(Section.DESKTOP, GetDesktop());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Baseboard))
                            wmiData.Add(Section.BASEBOARD, GetBaseBoard());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Battery))
                            wmiData.Add(Section.BATTERY, GetBattery());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Cdrom))
                            wmiData.Add(Section.CDROM, GetCdRom());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Compsysprod))
                            wmiData.Add(Section.COMPSYSPROD, GetCompSysProd());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Bios))
                            wmiData.Add(Section.BIOS, GetBios());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Bootconfig))
                            wmiData.Add(Section.BOOTCONFIG, GetBootConfig());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Bus))
                            wmiData.Add(Section.BUS, GetBus());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Network))
                            wmiData.Add(Section.NETWORK, GetNetwork());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Networkadapter))
                            wmiData.Add(Section.NETWORKADAPTER, GetNetworkAdapter());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Compsystem))
                            wmiData.Add(Section.COMPSYSTEM, GetCompSysteem());
                    },
                    () =>
                    {
                        // Groups are skipped on domain controllers, the same condition the
                        // UsersInGroup item applies.
                        if (ShouldScanItem(_configSettings, WaitTimeType.Groups) && !_computerScan.IsDomainController)
                            wmiData.Add(Section.GROUPS, GetGroups());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.OS))
                            wmiData.Add(Section.OS, GetOs());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Users))
                            wmiData.Add(Section.USERS, GetUsers());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Floppy))
                            wmiData.Add(Section.FLOPPY, GetFloppy());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Volume))
                            wmiData.Add(Section.VOLUME, GetVolumes());
                    },
                    () =>
                    {
                        // SHARES uses the Sharepermissions setting, the same switch as the
                        // SharePermissions item, so one configuration entry turns on both.
                        if (ShouldScanItem(_configSettings, WaitTimeType.Sharepermissions))
                            wmiData.Add(Section.SHARES, GetShares());
                    },
                    () =>
                    {
                        // Autorun also needs CheckAutorun on this scan's RegistryConfigManager to
                        // return true. Because && short-circuits, CheckAutorun runs only when the
                        // setting is on.
                        if (ShouldScanItem(_configSettings, WaitTimeType.Autorun) && registryConfigManager.CheckAutorun())
                            wmiData.Add(Section.AUTORUN, GetAutorun());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Harddisk))
                            wmiData.Add(Section.HARDDISK, GetHardDisk());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Printers))
                            wmiData.Add(Section.PRINTERS, GetPrinters());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Videocontroller))
                            wmiData.Add(Section.VIDEOCONTROLLER, GetVideoController());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Usbcontroller))
                            wmiData.Add(Section.USBCONTROLLER, GetUsbController());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Tape))
                            wmiData.Add(Section.TAPE, GetTape());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Sound))
                            wmiData.Add(Section.SOUND, GetSound());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Serialport))
                            wmiData.Add(Section.SERIALPORT, GetSerialPort());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Scsi))
                            wmiData.Add(Section.SCSI, GetScsi());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Quickfix))
                            wmiData.Add(Section.QUICKFIX, GetQuickFix());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.ReliabilityRecords))
                            wmiData.Add(Section.RELIABILITYRECORDS, GetReliabilityRecords());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Potsmodem))
                            wmiData.Add(Section.POTSMODEM, GetPostModem());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Processor))
                            wmiData.Add(Section.PROCESSOR, GetProcessor());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Portconnector))
                            wmiData.Add(Section.PORTCONNECTOR, GetPortConnector());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Portablebattery))
                            wmiData.Add(Section.PORTABLEBATTERY, GetPortableBattery());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Pointing))
                            wmiData.Add(Section.POINTING, GetPointing());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Pcmcia))
                            wmiData.Add(Section.PCMCIA, GetPcmCia());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Parallelport))
                            wmiData.Add(Section.PARALLELPORT, GetParallelPort());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Pagefile))
                            wmiData.Add(Section.PAGEFILE, GetPageFile());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Osrecovery))
                            wmiData.Add(Section.OSRECOVERY, GetOsRecovery());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Onboarddevice))
                            wmiData.Add(Section.ONBOARDDEVICE, GetOnboardDevice());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Networkclient))
                            wmiData.Add(Section.NETWORKCLIENT, GetNetworkClient());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Keyboard))
                            wmiData.Add(Section.KEYBOARD, GetKeyboard());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Infrared))
                            wmiData.Add(Section.INFRARED, GetInfrared());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Idecontroller))
                            wmiData.Add(Section.IDECONTROLLER, GetIdeController());
                    },
                    () =>
                    {
                        // DISPLAYCONTRCONF uses WaitTimeType.Displaythrough, while DISPLAYCONF
                        // below uses Displayconf.
                        if (ShouldScanItem(_configSettings, WaitTimeType.Displaythrough))
                            wmiData.Add(Section.DISPLAYCONTRCONF, GetDisplayContrConfig());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Displayconf))
                            wmiData.Add(Section.DISPLAYCONF, GetDisplayConfig());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Diskpartition))
                            wmiData.Add(Section.DISKPARTITION, GetDiskPartition());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Msinformation))
                            wmiData.Add(Section.MSSYSTEMINFORMATION, GetSystemInfo());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Antivirus))
                            wmiData.Add(Section.ANTIVIRUS, GetAntivirus());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Tpm))
                            wmiData.Add(Section.TPM, GetTpm());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.EncryptableVolume))
                            wmiData.Add(Section.ENCRYPTABLEVOLUME, GetEncryptableVolum());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Winsat))
                            wmiData.Add(Section.WINSAT, GetWinSat());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Uptime))
                            wmiData.Add(Section.UPTIME, GetUptime());
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Features))
                            wmiData.Add(Section.FEATURES, GetFeatures());
                    },
                    () =>
                    {
                        // On Win2000 GetEventLogs returns null, and EVENTLOG is still added with a
                        // null value.
                        if (ShouldScanItem(_configSettings, WaitTimeType.Eventlogs))
                            wmiData.Add(Section.EVENTLOG, GetEventLogs());
                    },
                    () =>
                    {
                        // System drivers come from the driver scanner, not from a WQL query. An
                        // empty list is stored when none are found or the scan fails.
                        if (ShouldScanItem(_configSettings, WaitTimeType.SystemDriver))
                            wmiData.Add(Section.SYSTEMDRIVER, GetSystemDrivers());
                    },
                    () =>
                    {
                        // GetPnpDrivers is evaluated inside the lock statement, so the driver scan
                        // and the AddRange both run while holding the same monitor SectionData.Add
                        // uses. Other items' Add calls wait until both finish.
                        if (ShouldScanItem(_configSettings, WaitTimeType.PnpSigneddriver))
                            lock (wmiData) wmiData.AddRange(GetPnpDrivers(), true);
                    },
                    () =>
                    {
                        // Same locking as the PnP item. GetPrinterDrivers runs with the lock held
                        // and receives the shared scope and options.
                        if (ShouldScanItem(_configSettings, WaitTimeType.PrinterDriver))
                            lock (wmiData) wmiData.AddRange(GetPrinterDrivers(scope, connectionOptions), true);
                    },
                    () =>
                    {
                        // Hyperveth switches on all three Hyper-V sections together.
                        if (ShouldScanItem(_configSettings, WaitTimeType.Hyperveth))
                        {
                            var windowsScanResults = GetHyperV();
                            // GetHyperV returns an empty dictionary when its probe query fails,
                            // which adds nothing. This check only stops on a null return.
                            if (windowsScanResults is null)
                                return;
                            // Each Hyper-V entry goes through the locked Add separately, so other
                            // items' sections can be inserted between them.
                            windowsScanResults.ToList().ForEach(x => wmiData.Add(x.Key, x.Value));
                        }
                    },
                    () =>
                    {
                        if (ShouldScanItem(_configSettings, WaitTimeType.Environment))
                            wmiData.Add(Section.ENVIRONMENT, GetEnvironment());
                    }
                );
                // IE filtering runs after every item has finished, so it sees the final
                // SoftwareList. It does not run if the parallel block threw.
                CleanupInternetExplorerIfNeeded(result);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed. The partly filled result is still
                // returned after the finally.
                Logger.Error("ScanComputer: error occurred: " + ex.GetInnermostExceptionMessage());
            }
            finally
            {
                // Runs whether or not the scan threw, and changes the scope options only when the
                // scope reports being connected.
                if (scope.IsConnected)
                {
                    scope.Options.Username = ".";
                }
            }

            // wmiData is attached even after a failure, so sections added before the exception are
            // kept.
            result.WmiData = wmiData;
            return result;
        }

        /// <summary>
        /// The WMI sections of a scan: the parallel sections add to it at the same time.
        /// </summary>
        private sealed class SectionData : Dictionary<Section, List<ScanCollection>>
        {
            /// <summary>
            /// Hides Dictionary.Add with a version that locks on the instance so parallel items can
            /// add sections. Callers must hold the variable as SectionData, because a call through
            /// a Dictionary reference reaches the unlocked base Add.
            /// </summary>
            public new void Add(Section section, List<ScanCollection> data)
            {
                // lock(this) is the same monitor the PnP and printer driver items take explicitly
                // around AddRange. A duplicate key still throws ArgumentException from base.Add.
                lock (this) base.Add(section, data);
            }
        }

        /// <summary>
        /// Decides if a section should be scanned, based on config setttings.
        /// When there are no config settings present, always scans.
        /// Also logs when something is skipped.
        /// </summary>
        private bool ShouldScanItem(IConfigSettings configSettings, WaitTimeType waitTimeType)
        {
            bool result;
            // An empty interval list enables every item. A null list behaves differently:
            // null?.Count == 0 is false, the lookup below yields null, and the item is skipped.
            if (configSettings.ScannedItemIntervals?.Count == 0)
            {
                result = true;
            }
            else
            {
                // Only the first interval with the matching type counts, so a later duplicate
                // entry for the same type has no effect.
                var item = configSettings.ScannedItemIntervals
                    ?.FirstOrDefault(x => x.ScannedItemIntervalType == waitTimeType);
                // The property pattern is true only for a non-null item whose Mode is Enabled or
                // Trial. For example, Memory with Mode Trial is scanned, while Memory missing from
                // a non-empty list, or present with any other mode, is not.
                result = item is { Mode: ScanItemMode.Enabled or ScanItemMode.Trial };
            }

            // Every decision is logged at debug level, including those for the cluster items made
            // before the parallel block.
            Logger.Debug($@"Should scan ""{waitTimeType}"": {result}");

            return result;
        }

        /// <summary>
        /// Performs an inventory scan for winows cluster and its logs
        /// </summary>
        /// <param name="scope">ManagementScope</param>
        /// <param name="connectionOptions">ConnectionOptions</param>
        /// <param name="scanningErrors">Error List</param>
        private (WindowsCluster windowsCluster, List<WindowsClusterLog> windowsClusterHyperVLogs) WindowsClusterScanning(
                                                                                                    ManagementScope  scope,
                                                                                                    ConnectionOptions connectionOptions,
                                                                                                    ref List<string> scanningErrors)
        {
            var wmiWindowsClusterNodeManager = new WmiWindowsClusterNodeManager();
            List<WindowsClusterLog> windowsClusterHyperVLogs = null;

            WindowsCluster windowsCluster = null;
            // The cluster is queried only when the WindowsCluster item is enabled. The shared
            // scope and options are passed, with a DummyDateTimeService as the time source.
            if (ShouldScanItem(_configSettings, WaitTimeType.WindowsCluster))
            {
                windowsCluster = wmiWindowsClusterNodeManager.ScanWindowsCluster(
                    scope,
                    connectionOptions,
                    new DummyDateTimeService());
            }


            // Cluster logs need both a found cluster and an enabled WindowsClusterLogs item.
            // Otherwise the log element of the tuple stays null.
            if (windowsCluster != null)
            {
                Logger.Debug($"Windows cluster: {windowsCluster.Name}");
                if (ShouldScanItem(_configSettings, WaitTimeType.WindowsClusterLogs))
                {
                    // scanningErrors is the list created in ScanComputer, passed through by ref.
                    windowsClusterHyperVLogs = ScanWindowsClusterLogs(ref scanningErrors);
                }
            }

            // Both elements can be null: no cluster found, the item disabled, or the log scan
            // failed and returned null.
            return (
                windowsCluster: windowsCluster,
                windowsClusterHyperVLogs: windowsClusterHyperVLogs
            );
        }

        /// <summary>
        /// On Windows 10 or later, removes Internet Explorer 11 entries from the software list when
        /// the probe reports IE as absent. Earlier systems and runs without a software scan are
        /// left unchanged.
        /// </summary>
        private void CleanupInternetExplorerIfNeeded(WindowsScanResult result)
        {
            if (!_computerScan.IsWin10OrHigher) return;
            if (result.SoftwareList == null)    return;

            // The probe is called only after both early returns are passed, and its answer is used
            // for this one filter call.
            result.SoftwareList = FilterInternetExplorerSoftware(result.SoftwareList, _ieCapabilityProbe.IsInternetExplorerInstalled());
        }

        /// <summary>
        /// Public and static, so it can run without a scan. Null input, or an installed IE, returns
        /// the same list instance. Otherwise a new list is built. For example, ["Internet Explorer
        /// 11", "Tool A"] with false yields ["Tool A"].
        /// </summary>
        public static List<SoftwareInfo> FilterInternetExplorerSoftware(List<SoftwareInfo> softwareList, bool internetExplorerInstalled)
        {
            if (softwareList is null || internetExplorerInstalled)
            {
                return softwareList;
            }

            // string.Contains is an ordinal, case-sensitive match, so lowercase "internet explorer
            // 11" is kept. Every SoftwareName must be non-null or Contains throws.
            return softwareList.Where(s => !s.SoftwareName.Contains(InternetExplorer11)).ToList();
        }

        /// <summary>
        /// Reads events with eventtype 1 from the last three days of Win32_NTLogEvent. On Win2000
        /// it returns null instead of querying.
        /// </summary>
        private List<ScanCollection> GetEventLogs()
        {
            if (!_computerScan.IsWin2000)
            {
                // Three days back from local now. DateToWmiDateEventlog turns this value and the
                // machine's bias into the WMI datetime literal that TimeGenerated is compared
                // against.
                var logstartdate = DateTime.Now.AddDays(-3);
                return WMI.GetWMI(_computerScan,
                    Section.EVENTLOG,
                    "root\\cimv2",
                    $"select Eventcode,Eventtype,Logfile,Message,RecordNumber,Sourcename,TimeGenerated,user from Win32_NTLogEvent where eventtype = 1 and TimeGenerated > \"{DateToWmiDateEventlog(logstartdate, _computerScan.bias)}\"",
                    true);
            }

            return null;
        }

        /// <summary>
        /// Lists optional features with installstate 1, on Windows 7 or later only. Older systems
        /// get null.
        /// </summary>
        private List<ScanCollection> GetFeatures()
        {
            if (_computerScan.IsWin7OrHigher)
            {
                return WMI.GetWMI(_computerScan,
                    Section.FEATURES,
                    @"root\cimv2",
                    "select caption, name from win32_optionalfeature where installstate = 1",
                    true);
            }

            return null;
        }

        /// <summary>
        /// Unlike most helpers here, it has no OS check. It reads a fixed set of event codes, each
        /// paired with a source name, from the System log of the last three days and returns them
        /// as the UPTIME section.
        /// </summary>
        private List<ScanCollection> GetUptime()
        {
            var    logstartdate = DateTime.Now.AddDays(-3);
            // Each event code group is parenthesised with its source name, and the whole OR chain
            // is ANDed with the Logfile and time filters. The extra spaces inside the string do
            // not change the WQL.
            var    wql =
                "select EventCode, Logfile, RecordNumber, TimeGenerated, Data from Win32_NTLogEvent where (((eventcode = '42')                                                    and sourcename = 'Microsoft-Windows-Kernel-Power') or ((eventcode = '1')                                                     and sourcename = 'Microsoft-Windows-Power-Troubleshooter') or ((eventcode = '6005' or eventcode = '6006' or eventcode = '6008' ) and sourcename = 'eventlog') or ((eventcode = '13' or eventcode = '12')                              and sourcename = 'Microsoft-Windows-Kernel-General')) and Logfile='System' and TimeGenerated > '" +
                $"{DateToWmiDateEventlog(logstartdate, _computerScan.bias)}'";
            var result = WMI.GetWMI(_computerScan, Section.UPTIME, @"root\cimv2", wql, true);
            return result;
        }


        /// <summary>
        /// Returns a dictionary rather than one list because three sections come from the same
        /// virtualization namespace.
        /// </summary>
        private Dictionary<Section, List<ScanCollection>> GetHyperV()
        {
            var dict         = new Dictionary<Section, List<ScanCollection>>();
            var virtualstore = "root\\virtualization";
            // Windows 8.1 and later use root\virtualization\v2; older hosts stay on
            // root\virtualization.
            if (_computerScan.IsWin8_1OrHigher)
            {
                virtualstore += @"\v2";
            }

            // The first query is test-run with WMIQueryValid. If it fails, an empty dictionary
            // comes back and no Hyper-V section is added.
            if (!WMI.WMIQueryValid("SELECT elementname,enabledstate,healthstate,name FROM Msvm_ComputerSystem where " +
                                   "elementname <> name", virtualstore, true))
                return dict;


            // The three queries fill HYPERV with systems whose elementname differs from name,
            // HYPERVMEMORY with memory settings, and HYPERVETHERNET with synthetic port addresses.
            // Each is added under its own key.
            var result = WMI.GetWMI(_computerScan,
                Section.HYPERV,
                virtualstore,
                "SELECT elementname,enabledstate,healthstate,name FROM Msvm_ComputerSystem where elementname <> name",
                true);
            dict.Add(Section.HYPERV, result);

            result = WMI.GetWMI(_computerScan,
                Section.HYPERVMEMORY,
                virtualstore,
                "SELECT VirtualQuantity, InstanceID FROM Msvm_MemorySettingData",
                true);
            dict.Add(Section.HYPERVMEMORY, result);

            result = WMI.GetWMI(_computerScan,
                Section.HYPERVETHERNET,
                virtualstore,
                "SELECT Address, InstanceID FROM Msvm_SyntheticEthernetPortSettingData",
                true);
            dict.Add(Section.HYPERVETHERNET, result);
            return dict;
        }

        /// <summary>
        /// Only the row where timetaken is MostRecentAssessment, on Vista or later. Older systems
        /// get null.
        /// </summary>
        private List<ScanCollection> GetWinSat()
        {
            if (_computerScan.IsVistaOrHigher)
            {
                return WMI.GetWMI(_computerScan,
                    Section.WINSAT,
                    "root\\cimv2",
                    "select * from win32_winsat where timetaken='MostRecentAssessment'",
                    true);
            }

            return null;
        }

        /// <summary>
        /// Queries the MicrosoftVolumeEncryption namespace on Vista or later. Older systems get
        /// null.
        /// </summary>
        private List<ScanCollection> GetEncryptableVolum()
        {
            if (_computerScan.IsVistaOrHigher)
            {
                return WMI.GetWMI(
                    _computerScan,
                    Section.ENCRYPTABLEVOLUME,
                    @"root\cimv2\Security\MicrosoftVolumeEncryption",
                    "select DeviceID, DriveLetter, ProtectionStatus from Win32_EncryptableVolume",
                    true);
            }

            return null;
        }

        /// <summary>
        /// Queries the MicrosoftTPM namespace for every Win32_TPM column on Vista or later. Older
        /// systems get null.
        /// </summary>
        private List<ScanCollection> GetTpm()
        {
            if (_computerScan.IsVistaOrHigher)
            {
                return WMI.GetWMI(
                    _computerScan,
                    Section.TPM,
                    @"root\cimv2\Security\MicrosoftTPM",
                    "select * from Win32_TPM",
                    true);
            }

            return null;
        }

        /// <summary>
        /// Three query shapes all share the ANTIVIRUS section, so its columns depend on the branch
        /// taken. They are: Defender status for WindowsProducttype 2 or 3, the securitycenter2
        /// product list for other types on Vista or later, and the securitycenter namespace before
        /// Vista.
        /// </summary>
        private List<ScanCollection> GetAntivirus()
        {
            List<ScanCollection> antivirus;
            if (_computerScan.IsVistaOrHigher)
            {
                if (_computerScan.WindowsProducttype == 2 || _computerScan.WindowsProducttype == 3)
                {
                    // We are on server side we should query MSFT_MpComputerStatus
                    antivirus = WMI.GetWMI(_computerScan,
                        Section.ANTIVIRUS,
                        @"root\Microsoft\Windows\Defender",
                        "Select AntivirusEnabled from MSFT_MpComputerStatus",
                        true);
                }
                else
                {
                    // We are on client side
                    antivirus = WMI.GetWMI(_computerScan,
                        Section.ANTIVIRUS,
                        @"root\securitycenter2",
                        "select displayname,instanceGuid, productstate from AntiVirusProduct",
                        true);
                }
            }
            else
            {
                // Pre-Vista branch: only displayname from the older securitycenter namespace.
                antivirus = WMI.GetWMI(_computerScan,
                    Section.ANTIVIRUS,
                    @"root\securitycenter",
                    "select displayname from AntiVirusProduct",
                    true);
            }

            return antivirus;
        }

        /// <summary>
        /// Reads from root\wmi rather than cimv2, with no OS check.
        /// </summary>
        private List<ScanCollection> GetSystemInfo()
        {
            return WMI.GetWMI(_computerScan,
                Section.MSSYSTEMINFORMATION,
                "root\\wmi",
                "select InstanceName,SystemSKU from MS_SystemInformation",
                true);
        }

        /// <summary>
        /// Plain single-query helper with a fixed column list, no OS check, and the WMI.GetWMI
        /// result passed through unchanged. The helpers down to GetPortConnector have the same
        /// shape.
        /// </summary>
        private List<ScanCollection> GetDiskPartition()
        {
            return WMI.GetWMI(_computerScan,
                Section.DISKPARTITION,
                "root\\cimv2",
                "select BlockSize,Bootable,BootPartition,DeviceID,DiskIndex,Index,NumberOfBlocks,PrimaryPartition,Size,StartingOffset,Type FROM Win32_DiskPartition",
                true);
        }

        private List<ScanCollection> GetDisplayConfig()
        {
            return WMI.GetWMI(_computerScan,
                Section.DISPLAYCONF,
                "root\\cimv2",
                "select BitsPerPel,Caption,DeviceName,DisplayFlags,DisplayFrequency,DriverVersion,LogPixels,PelsHeight,PelsWidth,SpecificationVersion FROM Win32_DisplayConfiguration",
                true);
        }

        private List<ScanCollection> GetDisplayContrConfig()
        {
            return WMI.GetWMI(_computerScan,
                Section.DISPLAYCONTRCONF,
                "root\\cimv2",
                "select BitsPerPixel,Caption,ColorPlanes,DeviceEntriesInAColorTable,DeviceSpecificPens,HorizontalResolution,Name,RefreshRate,VerticalResolution,VideoMode FROM Win32_DisplayControllerConfiguration",
                true);
        }

        private List<ScanCollection> GetIdeController()
        {
            return WMI.GetWMI(_computerScan,
                Section.IDECONTROLLER,
                "root\\cimv2",
                "select Caption,DeviceID,Manufacturer,ProtocolSupported FROM Win32_IDEController",
                true);
        }

        private List<ScanCollection> GetEnvironment()
        {
            return WMI.GetWMI(_computerScan,
                Section.ENVIRONMENT,
                "root\\cimv2",
                "select Caption,Name,SystemVariable,UserName,VariableValue FROM Win32_Environment",
                true);
        }

        private List<ScanCollection> GetInfrared()
        {
            return WMI.GetWMI(_computerScan,
                Section.INFRARED,
                "root\\cimv2",
                "select Availability,Caption,ConfigManagerErrorCode,ConfigManagerUserConfig,DeviceID,Manufacturer,ProtocolSupported FROM Win32_InfraredDevice",
                true);
        }

        private List<ScanCollection> GetKeyboard()
        {
            return WMI.GetWMI(_computerScan,
                Section.KEYBOARD,
                "root\\cimv2",
                "select ConfigManagerErrorCode,ConfigManagerUserConfig,Description,DeviceID,Layout,NumberOfFunctionKeys FROM Win32_Keyboard",
                true);
        }

        private List<ScanCollection> GetNetworkClient()
        {
            return WMI.GetWMI(_computerScan,
                Section.NETWORKCLIENT,
                "root\\cimv2",
                "select Caption,Description,Manufacturer,Name FROM Win32_NetworkClient",
                true);
        }

        private List<ScanCollection> GetOnboardDevice()
        {
            return WMI.GetWMI(_computerScan,
                Section.ONBOARDDEVICE,
                "root\\cimv2",
                "select Description,DeviceType,Enabled,Tag FROM Win32_OnBoardDevice",
                true);
        }

        /// <summary>
        /// Win2000 gets a shorter column list without DebugInfoType and MiniDumpDirectory. Every
        /// other version gets the full list.
        /// </summary>
        private List<ScanCollection> GetOsRecovery()
        {
            List<ScanCollection> osrecovery;
            if (_computerScan.IsWin2000)
            {
                osrecovery = WMI.GetWMI(_computerScan,
                    Section.OSRECOVERY,
                    "root\\cimv2",
                    "select AutoReboot,DebugFilePath,KernelDumpOnly,Name,OverwriteExistingDebugFile,SendAdminAlert,WriteDebugInfo,WriteToSystemLog FROM Win32_OSRecoveryConfiguration",
                    true);
            }
            else
            {
                osrecovery = WMI.GetWMI(_computerScan,
                    Section.OSRECOVERY,
                    "root\\cimv2",
                    "select AutoReboot,DebugFilePath,DebugInfoType,KernelDumpOnly,MiniDumpDirectory,Name,OverwriteExistingDebugFile,SendAdminAlert,WriteDebugInfo,WriteToSystemLog FROM Win32_OSRecoveryConfiguration",
                    true);
            }

            return osrecovery;
        }

        private List<ScanCollection> GetPageFile()
        {
            return WMI.GetWMI(_computerScan,
                Section.PAGEFILE,
                "root\\cimv2",
                "select Archive,Caption,CreationDate,FileSize,Hidden,InitialSize,InstallDate,LastAccessed,LastModified,MaximumSize,Name,Path,Readable,System,Writeable FROM Win32_PageFile",
                true);
        }

        private List<ScanCollection> GetParallelPort()
        {
            return WMI.GetWMI(_computerScan,
                Section.PARALLELPORT,
                "root\\cimv2",
                "select Availability,Caption,ConfigManagerErrorCode,ConfigManagerUserConfig,OSAutoDiscovered,PNPDeviceID,PowerManagementSupported,ProtocolSupported FROM Win32_ParallelPort",
                true);
        }

        private List<ScanCollection> GetPcmCia()
        {
            return WMI.GetWMI(_computerScan,
                Section.PCMCIA,
                "root\\cimv2",
                "select Caption,ConfigManagerErrorCode,ConfigManagerUserConfig,DeviceID,Manufacturer,ProtocolSupported FROM Win32_PCMCIAController",
                true);
        }

        private List<ScanCollection> GetPointing()
        {
            return WMI.GetWMI(_computerScan,
                Section.POINTING,
                "root\\cimv2",
                "select Caption,DeviceID,DeviceInterface,DoubleSpeedThreshold,Handedness,InfFileName,InfSection,Manufacturer,NumberOfButtons,PointingType,QuadSpeedThreshold FROM Win32_PointingDevice",
                true);
        }

        private List<ScanCollection> GetPortableBattery()
        {
            return WMI.GetWMI(_computerScan,
                Section.PORTABLEBATTERY,
                "root\\cimv2",
                "select CapacityMultiplier,Chemistry,DesignCapacity,DesignVoltage,DeviceID,Location,ManufactureDate,Manufacturer,MaxBatteryError,Name,SmartBatteryVersion FROM Win32_PortableBattery",
                true);
        }

        private List<ScanCollection> GetPortConnector()
        {
            return WMI.GetWMI(_computerScan,
                Section.PORTCONNECTOR,
                "root\\cimv2",
                "select ConnectorType,ExternalReferenceDesignator,InternalReferenceDesignator,PortType,Tag FROM Win32_PortConnector",
                true);
        }

        /// <summary>
        /// Probes whether NumberOfLogicalProcessors and NumberOfCores can be selected. If so, they
        /// are added to the column list. Otherwise the final query omits them. Both paths fill the
        /// PROCESSOR section.
        /// </summary>
        private List<ScanCollection> GetProcessor()
        {
            if (WMI.WMIQueryValid("select NumberOfLogicalProcessors,NumberOfCores from Win32_Processor",
                "root\\cimv2", false))
                return WMI.GetWMI(
                    _computerScan,
                    Section.PROCESSOR,
                    "root\\cimv2",
                    "select AddressWidth,Architecture,Availability,Caption,CpuStatus,DataWidth,DeviceID," +
                    "ExtClock,Family,L2CacheSize,L2CacheSpeed,Level,Manufacturer,MaxClockSpeed,Name,NumberOfLogicalProcessors,NumberOfCores,ProcessorId," +
                    "ProcessorType,Revision,SocketDesignation,Stepping,UniqueId,UpgradeMethod,Version,VoltageCaps FROM Win32_Processor",
                    true);
            // Fallback list, identical apart from the two core-count columns.
            return WMI.GetWMI(
                _computerScan,
                Section.PROCESSOR,
                "root\\cimv2",
                "select AddressWidth,Architecture,Availability,Caption,CpuStatus,DataWidth,DeviceID," +
                "ExtClock,Family,L2CacheSize,L2CacheSpeed,Level,Manufacturer,MaxClockSpeed,Name,ProcessorId," +
                "ProcessorType,Revision,SocketDesignation,Stepping,UniqueId,UpgradeMethod,Version,VoltageCaps FROM Win32_Processor",
                true);
        }

        private List<ScanCollection> GetPostModem()
        {
            return WMI.GetWMI(_computerScan,
                Section.POTSMODEM,
                "root\\cimv2",
                "select AttachedTo,Caption,CountrySelected,DeviceID,DeviceType,MaxBaudRateToPhone,MaxBaudRateToSerialPort,ModemInfPath,ModemInfSection,ProviderName FROM Win32_POTSModem",
                true);
        }

        /// <summary>
        /// Installed updates from Win32_QuickFixEngineering, including HotFixID and InstalledOn,
        /// with no OS check.
        /// </summary>
        private List<ScanCollection> GetQuickFix()
        {
            return WMI.GetWMI(_computerScan,
                Section.QUICKFIX,
                "root\\cimv2",
                "select Description,FixComments,HotFixID,InstalledBy,InstalledOn,ServicePackInEffect FROM Win32_QuickFixEngineering",
                true);
        }

        private List<ScanCollection> GetReliabilityRecords()
        {
            return WMI.GetWMI(_computerScan,
                Section.RELIABILITYRECORDS,
                "root\\cimv2",
                "select EventIdentifier,InsertionStrings,Logfile,Message,ProductName,RecordNumber,SourceName,TimeGenerated,user FROM Win32_ReliabilityRecords",
                true);
        }

        private List<ScanCollection> GetScsi()
        {
            return WMI.GetWMI(_computerScan,
                Section.SCSI,
                "root\\cimv2",
                "select Availability,Caption,DeviceID,DriverName,Manufacturer,ProtocolSupported FROM Win32_SCSIController",
                true);
        }

        private List<ScanCollection> GetSerialPort()
        {
            return WMI.GetWMI(_computerScan,
                Section.SERIALPORT,
                "root\\cimv2",
                "select Availability,Binary,Caption,DeviceID,MaxBaudRate,MaximumInputBufferSize,MaximumOutputBufferSize,OSAutoDiscovered,PNPDeviceID,ProviderType FROM Win32_SerialPort",
                true);
        }

        private List<ScanCollection> GetSound()
        {
            return WMI.GetWMI(_computerScan,
                Section.SOUND,
                "root\\cimv2",
                "select Caption,DeviceID,Manufacturer FROM Win32_SoundDevice",
                true);
        }

        private List<ScanCollection> GetTape()
        {
            return WMI.GetWMI(_computerScan,
                Section.TAPE,
                "root\\cimv2",
                "select Availability,Capabilities,Caption,Compression,DefaultBlockSize,DeviceID,Manufacturer,MaxBlockSize,MaxMediaSize,MaxPartitionCount,MediaType,MinBlockSize,NeedsCleaning,NumberOfMediaSupported,Padding FROM Win32_TapeDrive",
                true);
        }

        private List<ScanCollection> GetUsbController()
        {
            return WMI.GetWMI(_computerScan,
                Section.USBCONTROLLER,
                "root\\cimv2",
                "select Caption,DeviceID,Manufacturer,ProtocolSupported FROM Win32_USBController",
                true);
        }

        private List<ScanCollection> GetVideoController()
        {
            return WMI.GetWMI(_computerScan,
                Section.VIDEOCONTROLLER,
                "root\\cimv2",
                "select AdapterCompatibility,AdapterRAM,Availability,Caption,CurrentBitsPerPixel,CurrentHorizontalResolution,CurrentNumberOfColors,CurrentRefreshRate,CurrentScanMode,CurrentVerticalResolution,DeviceID,DeviceSpecificPens,DriverVersion,InfFilename,InfSection,InstalledDisplayDrivers,MaxRefreshRate,MinRefreshRate,Monochrome,NumberOfColorPlanes,PNPDeviceID,VideoArchitecture,VideoMemoryType,VideoModeDescription,VideoProcessor FROM Win32_VideoController",
                true);
        }

        /// <summary>
        /// The Win2000 list leaves out Comment, EnableBIDI, Local and NETWORK. Both branches fill
        /// PRINTERS.
        /// </summary>
        private List<ScanCollection> GetPrinters()
        {
            List<ScanCollection> printers;
            if (_computerScan.IsWin2000)
            {
                printers = WMI.GetWMI(_computerScan,
                    Section.PRINTERS,
                    "root\\cimv2",
                    "select Capabilitydescriptions,Caption,DeviceID,Horizontalresolution,Location,Portname,Printjobdatatype,Printprocessor,Sharename,Status,verticalresolution FROM Win32_Printer",
                    true);
            }
            else
            {
                printers = WMI.GetWMI(_computerScan,
                    Section.PRINTERS,
                    "root\\cimv2",
                    "select Capabilitydescriptions,Caption,Comment,DeviceID,EnableBIDI,Horizontalresolution,Local,Location,NETWORK,Portname,Printjobdatatype,Printprocessor,Sharename,Status,verticalresolution FROM Win32_Printer",
                    true);
            }

            return printers;
        }

        private List<ScanCollection> GetHardDisk()
        {
            return WMI.GetWMI(_computerScan,
                Section.HARDDISK,
                "root\\cimv2",
                "select Caption,Compressed,Description,DeviceID,DriveType,FileSystem,Freespace,Size,Volumename,Volumeserialnumber FROM Win32_LogicalDisk",
                true);
        }

        /// <summary>
        /// Startup commands, excluding rows whose command is desktop.ini.
        /// </summary>
        private List<ScanCollection> GetAutorun()
        {
            return WMI.GetWMI(_computerScan,
                Section.AUTORUN,
                "root\\cimv2",
                "select Caption,Command,Location,Name,User FROM Win32_StartupCommand where command <> \"desktop.ini\"",
                true);
        }

        private List<ScanCollection> GetShares()
        {
            return WMI.GetWMI(_computerScan,
                Section.SHARES,
                "root\\cimv2",
                "select Caption,Name,Path,Type FROM Win32_Share",
                true);
        }

        /// <summary>
        /// Stored as FLOPPY, though the rows come from Win32_DiskDrive. Vista or later adds
        /// FirmwareRevision, SerialNumber and Index to the columns.
        /// </summary>
        private List<ScanCollection> GetFloppy()
        {
            if (_computerScan.IsVistaOrHigher)
            {
                return WMI.GetWMI(_computerScan,
                    Section.FLOPPY,
                    "root\\cimv2",
                    "select bytespersector,Description,InterfaceType,Manufacturer,Model,Name,Partitions,PNPDeviceID,Sectorspertrack,Size,Totalcylinders,Totalheads,Totalsectors,Totaltracks,TracksperCylinder,DeviceID,FirmwareRevision,SerialNumber,status,Index FROM Win32_DiskDrive",
                    true);
            }

            return WMI.GetWMI(_computerScan,
                Section.FLOPPY,
                "root\\cimv2",
                "select bytespersector,Description,InterfaceType,Manufacturer,Model,Name,Partitions,PNPDeviceID,Sectorspertrack,Size,Totalcylinders,Totalheads,Totalsectors,Totaltracks,TracksperCylinder,DeviceID,status FROM Win32_DiskDrive",
                true);
        }

        /// <summary>
        /// Vista or later only. Older systems get an empty list, not null as in the other
        /// version-gated helpers, so VOLUME holds an empty value there.
        /// </summary>
        private List<ScanCollection> GetVolumes()
        {
            if (_computerScan.IsVistaOrHigher)
            {
                return WMI.GetWMI(_computerScan,
                    Section.VOLUME,
                    "root\\cimv2",
                    "select Automount,BlockSize,Capacity ,Compressed ,DeviceID,DirtyBitSet ,DriveLetter ,DriveType,ErrorCleared,ErrorDescription,ErrorMethodology,FileSystem,FreeSpace,IndexingEnabled,Label,Name,PageFilePresent,SupportsDiskQuotas,SupportsFileBasedCompression from win32_volume",
                    true);
            }

            return new List<ScanCollection>();
        }

        /// <summary>
        /// Keeps only accounts whose domain equals the computer name, which is inserted between
        /// double quotes as it stands. Win2000 leaves out the LocalAccount column.
        /// </summary>
        private List<ScanCollection> GetUsers()
        {
            if (_computerScan.IsWin2000)
            {
                return WMI.GetWMI(_computerScan,
                    Section.USERS,
                    "root\\cimv2",
                    "SELECT AccountType,Caption,Description,Disabled,Domain,Fullname,Lockout,Name,PasswordChangeable,PasswordExpires,PasswordRequired,SID,SIDType,Status from Win32_UserAccount " +
                    "where domain = \"" + _computerScan.Computername + "\"",
                    true);
            }

            return WMI.GetWMI(_computerScan,
                Section.USERS,
                "root\\cimv2",
                "SELECT AccountType,Caption,Description,Disabled,Domain,Fullname,LocalAccount,Lockout,Name,PasswordChangeable,PasswordExpires,PasswordRequired,SID,SIDType,Status from Win32_UserAccount " +
                "where domain = \"" + _computerScan.Computername + "\"",
                true);
        }

        /// <summary>
        /// Three column lists for Win32_OperatingSystem: a short one for Win2000, a middle one for
        /// the version and service-pack cases below, and a full one for everything else.
        /// </summary>
        private List<ScanCollection> GetOs()
        {
            if (_computerScan.IsWin2000)
            {
                return WMI.GetWMI(_computerScan,
                    Section.OS,
                    "root\\cimv2",
                    "SELECT Bootdevice,BuildNumber,BuildType,Caption,Codeset,Countrycode,CSDVersion,Currenttimezone,Debug,Description,ForegroundApplicationBoost,InstallDate,MaxProcessMemorySize,NumberOfLicensedUsers,Organization,OSLanguage,OSProductSuite,OSType,PlusProductID,PlusVersionNumber,RegisteredUser,SerialNumber,ServicePackMajorVersion,ServicePackMinorVersion,SizeStoredInPagingFiles,Status,SystemDevice,SystemDirectory,TotalSwapSpaceSize,TotalVirtualMemorysize,TotalVisibleMemorySize,Version,WindowsDirectory FROM Win32_OperatingSystem",
                    true);
            }

            // && binds tighter than ||, so this is three alternatives. They are: 5.2.3790 with
            // product type below 2 and service pack below 2; 5.2.3790 with product type above 1
            // and service pack below 1; and 5.1.2600 with product type below 2 and service pack
            // below 2. For example, 5.1.2600 with type 1 and pack 1 takes this branch, while pack
            // 2 falls through.
            if (_computerScan.Windowsversion == "5.2.3790" && _computerScan.WindowsProducttype < 2 &&
                _computerScan.WindowsServicepack < 2 || _computerScan.Windowsversion == "5.2.3790" &&
                _computerScan.WindowsProducttype > 1 && _computerScan.WindowsServicepack < 1 ||
                _computerScan.Windowsversion == "5.1.2600" && _computerScan.WindowsProducttype < 2 &&
                _computerScan.WindowsServicepack < 2)
            {
                // This list matches the final one except for the four DataExecutionPrevention
                // columns.
                return WMI.GetWMI(_computerScan,
                    Section.OS,
                    "root\\cimv2",
                    "SELECT Bootdevice,BuildNumber,BuildType,Caption,Codeset,Countrycode,CSDVersion,Currenttimezone,Debug,Description,EncryptionLevel,ForegroundApplicationBoost,InstallDate,LargeSystemCache,MaxProcessMemorySize,NumberOfLicensedUsers,Organization,OSLanguage,OSProductSuite,OSType,OtherTypeDescription,PlusProductID,PlusVersionNumber,ProductType,RegisteredUser,SerialNumber,ServicePackMajorVersion,ServicePackMinorVersion,SizeStoredInPagingFiles,Status,Suitemask,SystemDevice,SystemDirectory,SystemDrive,TotalVirtualMemorysize,TotalVisibleMemorySize,Version,WindowsDirectory FROM Win32_OperatingSystem",
                    true);
            }

            // Default list for every version not matched above.
            return WMI.GetWMI(_computerScan,
                Section.OS,
                "root\\cimv2",
                "SELECT Bootdevice,BuildNumber,BuildType,Caption,Codeset,Countrycode,CSDVersion,Currenttimezone,DataExecutionPrevention_32BitApplications,DataExecutionPrevention_Available,DataExecutionPrevention_Drivers,DataExecutionPrevention_Supportpolicy,Debug,Description,EncryptionLevel,ForegroundApplicationBoost,InstallDate,LargeSystemCache,MaxProcessMemorySize,NumberOfLicensedUsers,Organization,OSLanguage,OSProductSuite,OSType,OtherTypeDescription,PlusProductID,PlusVersionNumber,ProductType,RegisteredUser,SerialNumber,ServicePackMajorVersion,ServicePackMinorVersion,SizeStoredInPagingFiles,Status,Suitemask,SystemDevice,SystemDirectory,SystemDrive,TotalVirtualMemorysize,TotalVisibleMemorySize,Version,WindowsDirectory FROM Win32_OperatingSystem",
                true);
        }

        /// <summary>
        /// Same domain-equals-computer-name filter as GetUsers. Win2000 omits the LocalAccount
        /// column.
        /// </summary>
        private List<ScanCollection> GetGroups()
        {
            if (_computerScan.IsWin2000)
            {
                return WMI.GetWMI(_computerScan,
                    Section.GROUPS,
                    "root\\cimv2",
                    "SELECT Caption,Description,Domain,Name,SID from Win32_Group " +
                    "where domain = \"" + _computerScan.Computername + "\"",
                    true);
            }

            return WMI.GetWMI(_computerScan,
                Section.GROUPS,
                "root\\cimv2",
                "SELECT Caption,Description,LocalAccount,Domain,Name,SID from Win32_Group " +
                "where domain = \"" + _computerScan.Computername + "\"",
                true);
        }

        /// <summary>
        /// Win2000 gets a list without EnableDaylightSavingsTime, NumberOfLogicalProcessors and
        /// PartOfDomain. Other versions probe whether NumberOfLogicalProcessors can be selected.
        /// </summary>
        private List<ScanCollection> GetCompSysteem()
        {
            if (_computerScan.IsWin2000)
            {
                return WMI.GetWMI(_computerScan,
                    Section.COMPSYSTEM,
                    "root\\cimv2",
                    "SELECT AdminPasswordStatus,AutomaticResetBootOption,AutomaticResetCapability,BootOptionOnLimit,BootoptionOnWatchDog,BootRomSupported,BootupState,ChassisBootupState,CurrentTimeZone,DaylightInEffect,Description,Domain,Domainrole,FrontPanelResetStatus,Infraredsupported,KeyboardPasswordStatus,Manufacturer,Name,Model,NetworkServerModeEnabled,NumberOfProcessors,PauseAfterReset,PowerOnPasswordStatus,Powerstate,PowerSupplyState,PrimaryOwnerName,ResetCapability,ResetCount,Resetlimit,Roles,Status,SystemStartupDelay,SystemStartupOptions,SystemStartupSetting,SystemType,ThermalState,TotalPhysicalMemory,Wakeuptype FROM Win32_ComputerSystem",
                    true);
            }
            else if (WMI.WMIQueryValid("select NumberOfLogicalProcessors from Win32_ComputerSystem",
                "root\\cimv2", false))
            {
                return WMI.GetWMI(_computerScan,
                    Section.COMPSYSTEM,
                    "root\\cimv2",
                    "SELECT AdminPasswordStatus,AutomaticResetBootOption,AutomaticResetCapability,BootOptionOnLimit,BootoptionOnWatchDog,BootRomSupported,BootupState,ChassisBootupState,CurrentTimeZone,DaylightInEffect,Description,Domain,Domainrole,EnableDaylightSavingsTime,FrontPanelResetStatus,Infraredsupported,KeyboardPasswordStatus,Manufacturer,Name,Model,NetworkServerModeEnabled,NumberOfProcessors,NumberOfLogicalProcessors,PartOfDomain,PauseAfterReset,PowerOnPasswordStatus,Powerstate,PowerSupplyState,PrimaryOwnerName,ResetCapability,ResetCount,Resetlimit,Roles,Status,SystemStartupDelay,SystemStartupOptions,SystemStartupSetting,SystemType,ThermalState,TotalPhysicalMemory,Wakeuptype FROM Win32_ComputerSystem",
                    true);
            }

            // Reached when the probe fails: the previous list minus NumberOfLogicalProcessors.
            return WMI.GetWMI(_computerScan,
                Section.COMPSYSTEM,
                "root\\cimv2",
                "SELECT AdminPasswordStatus,AutomaticResetBootOption,AutomaticResetCapability,BootOptionOnLimit,BootoptionOnWatchDog,BootRomSupported,BootupState,ChassisBootupState,CurrentTimeZone,DaylightInEffect,Description,Domain,Domainrole,EnableDaylightSavingsTime,FrontPanelResetStatus,Infraredsupported,KeyboardPasswordStatus,Manufacturer,Name,Model,NetworkServerModeEnabled,NumberOfProcessors,PartOfDomain,PauseAfterReset,PowerOnPasswordStatus,Powerstate,PowerSupplyState,PrimaryOwnerName,ResetCapability,ResetCount,Resetlimit,Roles,Status,SystemStartupDelay,SystemStartupOptions,SystemStartupSetting,SystemType,ThermalState,TotalPhysicalMemory,Wakeuptype FROM Win32_ComputerSystem",
                true);
        }

        private List<ScanCollection> GetNetworkAdapter()
        {
            if (_computerScan.IsVistaOrHigher)
            {
                // Physical adapters only, dropping those made by Microsoft unless their
                // PNPDeviceID starts with VMBUS\. The four backslashes in the C# literal become an
                // escaped single backslash in the WQL LIKE pattern.
                return WMI.GetWMI(_computerScan, Section.NETWORKADAPTER, @"root\cimv2", "select DeviceID,MACAddress,Manufacturer,Name,NetConnectionID,NetEnabled,Speed from Win32_NetworkAdapter where physicaladapter=true and (Manufacturer != 'Microsoft' or PNPdeviceID like 'VMBUS\\\\%')", true);

            }
            else
            {
                // Pre-Vista systems other than Win2000 drop Microsoft adapters and devices under
                // ROOT\, and do not select NetEnabled.
                if (!_computerScan.IsWin2000)
                {
                    return WMI.GetWMI(_computerScan, Section.NETWORKADAPTER, @"root\cimv2", "select DeviceID,MACAddress,Manufacturer,Name,NetConnectionID,Speed FROM Win32_NetworkAdapter WHERE Manufacturer != 'Microsoft' AND NOT PNPDeviceID LIKE 'ROOT\\\\%'", true);

                }
                else
                {
                    // Win2000 gets null, stored as a null value under NETWORKADAPTER.
                    return null;
                }
            }
        }

        private List<ScanCollection> GetNetwork()
        {
            // Win2000 omits DomainDNSRegistrationEnabled, FullDNSRegistrationEnabled,
            // IPConnectionMetric and TcpipNetbiosOptions from the adapter configuration columns.
            if (_computerScan.IsWin2000)
            {
                return WMI.GetWMI(_computerScan,
                    Section.NETWORK,
                    "root\\cimv2",
                    "select Databasepath,DefaultIPGateway,Description,DHCPenabled,DHCPserver,DNSDomain,DNSDomainSuffixSearchOrder,DNSEnabledForWinsResolution,DNSHostname,DNSServerSearchOrder,Index,GatewayCostMetric,IPAddress,IPEnabled,IPFiltersecurityEnabled,IPPortSecurityEnabled,IPSecPermitIPProtocols,IPSecPermitTCPPorts,IPSubnet,MACaddress,ServiceName,SettingID,WINSEnableLMHostsLookup,WINSPrimaryserver,WINSScopeID,WINSSecondaryserver from Win32_NetworkAdapterConfiguration",
                    true);
            }

            return WMI.GetWMI(_computerScan,
                Section.NETWORK,
                "root\\cimv2",
                "select Databasepath,DefaultIPGateway,Description,DHCPenabled,DHCPserver,DNSDomain,DNSDomainSuffixSearchOrder,DNSEnabledForWinsResolution,DNSHostname,DNSServerSearchOrder,DomainDNSRegistrationEnabled,FullDNSRegistrationEnabled,Index,GatewayCostMetric,IPAddress,IPConnectionMetric,IPEnabled,IPFiltersecurityEnabled,IPPortSecurityEnabled,IPSecPermitIPProtocols,IPSecPermitTCPPorts,IPSubnet,MACaddress,ServiceName,SettingID,TcpipNetbiosOptions,WINSEnableLMHostsLookup,WINSPrimaryserver,WINSScopeID,WINSSecondaryserver from Win32_NetworkAdapterConfiguration",
                true);
        }

        private List<ScanCollection> GetBus()
        {
            return WMI.GetWMI(_computerScan,
                Section.BUS,
                "root\\cimv2",
                "select BusNum,BusType,DeviceID,PNPDeviceID FROM Win32_Bus",
                true);
        }

        private List<ScanCollection> GetBootConfig()
        {
            return WMI.GetWMI(_computerScan,
                Section.BOOTCONFIG,
                "root\\cimv2",
                "select BootDirectory,Caption,Name,ConfigurationPath,ScratchDirectory,TempDirectory FROM Win32_BootConfiguration",
                true);
        }

        /// <summary>
        /// The only difference between the branches is that Win2000 omits BIOSVersion.
        /// </summary>
        private List<ScanCollection> GetBios()
        {
            List<ScanCollection> bios;
            if (_computerScan.IsWin2000)
            {
                bios = WMI.GetWMI(_computerScan,
                    Section.BIOS,
                    "root\\cimv2",
                    "select BiosCharacteristics,Caption,CurrentLanguage,InstallableLanguages,Manufacturer,Name,PrimaryBIOS,ReleaseDate,SerialNumber,SMBIOSBIOSVersion,SMBIOSMajorVersion,SMBIOSMinorVersion,SMBIOSPresent,SoftwareElementID,SoftwareElementState,Status,TargetOperatingSystem,Version FROM Win32_Bios",
                    true);
            }
            else
            {
                bios = WMI.GetWMI(_computerScan,
                    Section.BIOS,
                    "root\\cimv2",
                    "select BiosCharacteristics,BIOSVersion,Caption,CurrentLanguage,InstallableLanguages,Name,Manufacturer,PrimaryBIOS,ReleaseDate,SerialNumber,SMBIOSBIOSVersion,SMBIOSMajorVersion,SMBIOSMinorVersion,SMBIOSPresent,SoftwareElementID,SoftwareElementState,Status,TargetOperatingSystem,Version FROM Win32_Bios",
                    true);
            }

            return bios;
        }

        private List<ScanCollection> GetCompSysProd()
        {
            return WMI.GetWMI(_computerScan,
                Section.COMPSYSPROD,
                "root\\cimv2",
                "select IdentifyingNumber,Name,UUID,Vendor,Version FROM Win32_ComputerSystemProduct",
                true);
        }

        private List<ScanCollection> GetCdRom()
        {
            return WMI.GetWMI(_computerScan,
                Section.CDROM,
                "root\\cimv2",
                "select Capabilities,Caption,DeviceID,Drive,Manufacturer,SCSIBus,SCSILogicalUnit,SCSIPort,SCSITargetId,Status FROM Win32_CDROMDrive",
                true);
        }

        private List<ScanCollection> GetBattery()
        {
            return WMI.GetWMI(_computerScan,
                Section.BATTERY,
                "root\\cimv2",
                "select Availability,BatteryStatus,Chemistry,DesignCapacity,DeviceID,Name,PowerManagementCapabilities,PowerManagementSupported,SmartBatteryVersion,Status FROM Win32_Battery",
                true);
        }

        private List<ScanCollection> GetBaseBoard()
        {
            return WMI.GetWMI(_computerScan,
                Section.BASEBOARD,
                "root\\cimv2",
                "select ConfigOptions,HostingBoard,Manufacturer,PoweredOn,Product,SerialNumber,Tag,Version FROM Win32_BaseBoard",
                true);
        }

        private List<ScanCollection> GetDesktop()
        {
            var desktop = WMI.GetWMI(_computerScan,
                Section.DESKTOP,
                "root\\cimv2",
                "select BorderWidth,CoolSwitch,CursorBlinkRate,DragFullWindows,GridGranularity,IconSpacing,IconTitleFaceName,IconTitleSize,IconTitleWrap,Name,Pattern,ScreenSaverActive,ScreenSaverExecutable,ScreenSaverSecure,ScreenSaverTimeout,Wallpaper,WallpaperStretched,WallpaperTiled FROM Win32_Desktop",
                true);

            return desktop;
        }

        private List<ScanCollection> GetDesktopMon()
        {
            return WMI.GetWMI(_computerScan,
                Section.DESKTOPMON,
                "root\\cimv2",
                "select Availability,Caption,DeviceID,MonitorManufacturer,PixelsPerXLogicalInch,PixelsPerYLogicalInch,PNPDeviceID,ScreenHeight,ScreenWidth FROM Win32_DesktopMonitor",
                true);
        }

        /// <summary>
        /// Every service, with its start mode, state, start account (Startname) and binary path.
        /// </summary>
        private List<ScanCollection> GetServices()
        {
            return WMI.GetWMI(_computerScan,
                Section.SERVICES,
                "root\\cimv2",
                "select Acceptpause,Acceptstop,Caption,Desktopinteract,Name,Pathname,Started,Startmode,Startname,State from Win32_Service",
                true);
        }

        private List<ScanCollection> GetSystemenClosure()
        {
            return WMI.GetWMI(_computerScan,
                Section.SYSTEMENCLOSURE,
                "root\\cimv2",
                "select ChassisTypes,LockPresent,Manufacturer,SecurityStatus,SerialNumber,SMBIOSAssetTag,Tag,Version from Win32_SystemEnclosure",
                true);
        }

        private List<ScanCollection> GetMemoryarray()
        {
            return WMI.GetWMI(_computerScan,
                Section.MEMORYARRAY,
                "root\\cimv2",
                "select Location,MaxCapacity,MemoryDevices,MemoryErrorCorrection,Tag,Use FROM Win32_PhysicalMemoryArray",
                true);
        }

        /// <summary>
        /// Windows 10 or later adds ConfiguredClockSpeed, ConfiguredVoltage and SMBIOSMemoryType to
        /// the Win32_PhysicalMemory columns.
        /// </summary>
        private List<ScanCollection> GetMemory()
        {
            var data = _computerScan.IsWin10OrHigher
                ? WMI.GetWMI(_computerScan,
                    Section.MEMORY,
                    "root\\cimv2",
                    "select Capacity,DataWidth,DeviceLocator,FormFactor,InterleaveDataDepth,InterleavePosition,MemoryType,PositionInRow,Speed,TotalWidth,TypeDetail,Manufacturer,PartNumber,SerialNumber,SKU,ConfiguredClockSpeed,ConfiguredVoltage, SMBIOSMemoryType FROM Win32_PhysicalMemory",
                    true)
                : WMI.GetWMI(_computerScan,
                    Section.MEMORY,
                    "root\\cimv2",
                    "select Capacity,DataWidth,DeviceLocator,FormFactor,InterleaveDataDepth,InterleavePosition,MemoryType,PositionInRow,Speed,TotalWidth,TypeDetail,Manufacturer,PartNumber,SerialNumber,SKU FROM Win32_PhysicalMemory",
                    true);

            return data;
        }

        /// <summary>
        /// Flattens each system driver into a ScanCollection and nests SystemDriverUni as a child
        /// ScanObject named Uni. Returns an empty list when nothing is found or the scan throws.
        /// </summary>
        private List<ScanCollection> GetSystemDrivers()
        {
            try
            {
                // A bare target with AssetId 0 is the only input that the driver calls in this
                // class receive.
                var wmiScanningTarget = new WmiScanningTarget { AssetId = 0 };
                var systemDrivers = _driverScanner.ScanSystemDrivers(wmiScanningTarget).ToList();

                if (systemDrivers.Any())
                {
                    var list = new List<ScanCollection>();
                    foreach (var driver in systemDrivers)
                    {
                        // SystemDriverUni is left out of the flat records, where it would
                        // otherwise appear as its ToString text. The next line adds its properties
                        // as a nested collection instead.
                        var item = ExtractPropertyNameAndValueFromObject(driver, new List<string>() { nameof(driver.SystemDriverUni) });
                        item.Add(new ScanObject { Name = "Uni", ScanCollection = ExtractPropertyNameAndValueFromObject(driver.SystemDriverUni) });
                        list.Add(item);
                    }
                    return list;
                }
            }
            catch (Exception e)
            {
                Logger.Error("GetSystemDrivers - error: " + e.GetInnermostExceptionMessage());
            }

            // Reached when no drivers were found or the scan threw. SYSTEMDRIVER then holds an
            // empty list rather than null.
            return new List<ScanCollection>();
        }

        /// <summary>
        /// Builds up to two sections, each added only when its scan returned items:
        /// SYSTEMDRIVERPNPENTITY as flat records and PNPSIGNEDDRIVER with a nested Uni collection.
        /// If the second scan throws, the first section is still returned.
        /// </summary>
        private Dictionary<Section, List<ScanCollection>> GetPnpDrivers()
        {
            var data = new Dictionary<Section, List<ScanCollection>>();

            try
            {
                var wmiScanningTarget           = new WmiScanningTarget { AssetId = 0 };
                var systemDriverPnpEntities     = _driverScanner.ScanSystemDriverPnPEntities(wmiScanningTarget).ToList();

                if (systemDriverPnpEntities.Any())
                {
                    var list = new List<ScanCollection>();
                    foreach (var item in systemDriverPnpEntities)
                    {
                        list.Add(ExtractPropertyNameAndValueFromObject(item));
                    }
                    data.Add(Section.SYSTEMDRIVERPNPENTITY, list);
                }

                // Runs whether or not the first scan found anything.
                var pnpSigneddrivers = _driverScanner.ScanPnpSignedDrivers(wmiScanningTarget).ToList();
                if (pnpSigneddrivers.Any())
                {
                    var list = new List<ScanCollection>();
                    foreach (var driver in pnpSigneddrivers)
                    {
                        var item = ExtractPropertyNameAndValueFromObject(driver, new[] { nameof(driver.PnpSignedDriverUni) }.ToList());
                        item.Add(new ScanObject { Name = "Uni", ScanCollection = ExtractPropertyNameAndValueFromObject(driver.PnpSignedDriverUni) });
                        list.Add(item);
                    }
                    data.Add(Section.PNPSIGNEDDRIVER, list);
                }
            }
            catch (Exception e)
            {
                Logger.Error("GetSystemDrivers - error: " + e.GetInnermostExceptionMessage());
            }
            // May be empty, in which case the caller's AddRange adds no section.
            return data;
        }

        /// <summary>
        /// Reads printer drivers, then passes them with the shared scope and options to
        /// CompletePrinterDriverDataInListWithRegistryData and keeps the completed list. Device
        /// drivers go into a second section. As in GetPnpDrivers, only non-empty sections are
        /// added, and an exception keeps those already built.
        /// </summary>
        private Dictionary<Section, List<ScanCollection>> GetPrinterDrivers(ManagementScope scope, ConnectionOptions connectionOptions)
        {
            var data = new Dictionary<Section, List<ScanCollection>>();

            try
            {
                var wmiScanningTarget = new WmiScanningTarget { AssetId = 0 };
                var printerDrivers = _driverScanner.ScanPrinterDrivers(wmiScanningTarget).ToList();
                // The completed list replaces the first one, so records that the completion step
                // drops or adds change what PRINTERDRIVER holds.
                printerDrivers = _driverScanner.CompletePrinterDriverDataInListWithRegistryData(printerDrivers.ToList(), scope, connectionOptions).ToList();

                if (printerDrivers.Any())
                {
                    var list = new List<ScanCollection>();
                    foreach (var item in printerDrivers)
                    {
                        var printerDriver = ExtractPropertyNameAndValueFromObject(item, new[] { nameof(item.PrinterDriverUni) }.ToList());
                        printerDriver.Add(new ScanObject { Name = "Uni", ScanCollection = ExtractPropertyNameAndValueFromObject(item.PrinterDriverUni) });
                        list.Add(printerDriver);
                    }
                    data.Add(Section.PRINTERDRIVER, list);
                }

                // Uses the same AssetId 0 target and is independent of the printer driver results
                // above.
                var printerDriverDevices = _driverScanner.ScanDriverForDevice(wmiScanningTarget).ToList();
                if (printerDriverDevices.Any())
                {
                    var list = new List<ScanCollection>();
                    foreach (var item in printerDriverDevices)
                    {
                        list.Add(ExtractPropertyNameAndValueFromObject(item));
                    }
                    data.Add(Section.PRINTERDRIVERDEVICE, list);
                }
            }
            catch (Exception e)
            {
                Logger.Error("GetSystemDrivers - error: " + e.GetInnermostExceptionMessage());
            }
            return data;
        }

        /// <summary>
        /// Certificates for this computer name through WMI and the registry, using the shared scope
        /// and options.
        /// </summary>
        private List<Ralvorix.Service.Domain.CertificateScanning.Certificate> GetWindowsCertificates(ManagementScope scope, ConnectionOptions options)
        {
            try
            {
                return _certificateScanningService.ScanViaWmiAndRegistry(_computerScan.Computername, scope, options);
            }
            catch (Exception e)
            {
                Logger.Error("GetWindowsCertificates - error: " + e.GetInnermostExceptionMessage());
            }

            // Returned only after an exception, so an enabled item that fails yields an empty
            // certificate list.
            return new List<Ralvorix.Service.Domain.CertificateScanning.Certificate>();
        }

        /// <summary>
        /// Turns any object into ScanRecords, one per public property, with the property name as
        /// Key and the value's ToString as Value; null stays null. Names in blackListedProperties
        /// are skipped case-insensitively. For example, an object with Name "x" and Version 2 gives
        /// records Name:"x" and Version:"2".
        /// </summary>
        private static ScanCollection ExtractPropertyNameAndValueFromObject(object driver, List<string> blackListedProperties = null)
        {
            var dict = new ScanCollection();
            // A null blacklist skips nothing, because null?.Contains yields null, and null != true
            // is true for every property.
            dict.AddRange(driver.GetType().GetProperties().Where(x => blackListedProperties?.Contains(x.Name, StringComparer.InvariantCultureIgnoreCase) != true).Select(theProperty => new ScanRecord()
            {
                Key = theProperty.Name,
                Value = theProperty.GetValue(driver, null)?.ToString()
            }));
            return dict;
        }

        /// <summary>
        /// Process list from Win32_Process. The only difference between the branches is that
        /// Win2000 omits Handle.
        /// </summary>
        private List<ScanCollection> GetProcess()
        {
            if (_computerScan.IsWin2000)
            {
                return WMI.GetWMI(_computerScan,
                    Section.PROCESS,
                    "root\\cimv2",
                    "select Caption,ExecutablePath,Threadcount,Priority FROM Win32_Process",
                    true);
            }

            return WMI.GetWMI(_computerScan,
                Section.PROCESS,
                "root\\cimv2",
                "select Caption,ExecutablePath,Threadcount,Handle,Priority FROM Win32_Process",
                true);
        }

        /// <summary>
        /// Builds a WMI datetime literal: local time as yyyyMMddHHmmss, six zero microseconds, a
        /// sign, and the offset padded to three digits. Traces: offset "60" gives ...000000+060,
        /// "-60" gives ...000000-060, and "" gives ...000000-000.
        /// </summary>
        public static string DateToWmiDateEventlog(DateTime localTime, string offset)
        {
            var returndate = localTime.ToString("yyyyMMddHHmmss") + ".000000";
            string off;
            // An empty offset becomes "000". The offset must be numeric for int.Parse below, and a
            // null offset reaches int.Parse and throws.
            if (offset != "")
            {
                off = offset;
            }
            else
            {
                off = "000";
            }

            // Positive offsets get '+'. Zero and negative offsets take the else path and get '-',
            // since Substring(0) is the whole string.
            if (int.Parse(off) > 0)
            {
                returndate = returndate + "+";
            }
            else
            {
                if (off.Substring(0) != "-")
                {
                    returndate = returndate + "-";
                }
            }

            // A leading sign in the input is removed, so "-60" and "+60" both continue as "60".
            if (off.Substring(0, 1) == "+" || off.Substring(0, 1) == "-")
            {
                off = off.Substring(1);
            }

            // Pads with zeros to three digits: length 2 adds one zero, length 1 adds two, and
            // length 3 or more adds none.
            for (var tel = off.Length; tel <= 2; tel++)
            {
                returndate = returndate + "0";
            }

            returndate += off;
            off        =  null;
            return returndate;
        }

        #endregion

        /// <summary>
        /// Collects local firewall rules into a DataTable whose columns mirror FirewallRule, then
        /// converts the filled table into FirewallRule objects. Any failure is logged and gives an
        /// empty list.
        /// </summary>
        private List<FirewallRule> GetFirwallRules(ManagementScope scope, ConnectionOptions options)
        {
            try
            {
                var table = new DataTable();
                var properties = (new FirewallRule()).GetType().GetProperties();
                foreach (var p in properties)
                {
                    var type = p.PropertyType;
                    // DataTable columns cannot use Nullable<T>. Types whose FullName mentions
                    // System.Boolean or System.Int32, including bool? and int?, are therefore
                    // mapped to plain bool and int.
                    if (type.FullName.Contains("System.Boolean"))
                        type = typeof(bool);
                    else if (type.FullName.Contains("System.Int32"))
                        type = typeof(int);

                    table.Columns.Add(p.Name, type);
                }

                //add additional column to assign rules to assets later on
                table.Columns.Add("AssetID", typeof(int));

                // The local machine name fills the name, unique and destination fields of the
                // MockScanningAsset.
                var hostname = System.Environment.MachineName;

                // AssetID "-1" and an empty KeyRing go to the firewall manager. The shared scope
                // and options are attached through WmiInfo on the next lines.
                var mockScanningAsset = new MockScanningAsset()
                {
                    AssetID = "-1",
                    AssetName = hostname,
                    AssetUnique = hostname,
                    Credentials = new KeyRing(),
                    ScanDestination = hostname,
                    WmiInfo = new AssetWmiInfo()
                };
                mockScanningAsset.WmiInfo.OmsWMI = scope;
                mockScanningAsset.WmiInfo.Options = options;

                var muiCacheManager = new MuiCacheManagerEmpty();
                var firewallManager = new FirewallManager(muiCacheManager);
                // FirewallManager is created here with an empty MUI cache manager, and
                // GetFirewallRules receives the table to fill.
                firewallManager.GetFirewallRules(mockScanningAsset, table);

                // Converts the filled table, including the extra AssetID column, into a
                // FirewallRule list.
                return DataTableExtensions.DataTableToList<FirewallRule>(table);

            }
            catch (Exception e)
            {
                Logger.Error("GetFirwallRules - error: " + e.GetInnermostExceptionMessage());
            }

            return new List<FirewallRule>();
        }

        #region State Messaging - Internet Explorer

        /// <summary>
        /// Checks if IE is installed
        /// </summary>
        /// <param name="scan">Scan Info</param>
        /// <param name="scope">ManagementScope</param>
        /// <returns>Returns if IE is found or not</returns>
        public bool InternetExplorerExeFound(WindowsScanResult scan, ManagementScope scope)
        {
            // Checks the Program Files (x86) path first and stops at the first hit. FileFound
            // expands both paths before querying.
            return (FileFound(@"%programfiles(x86)%\Internet Explorer\iexplore.exe", scan, scope)
                    || FileFound(@"%programfiles%\Internet Explorer\iexplore.exe", scan, scope));
        }

        /// <summary>
        /// Returns true when CIM_Datafile has a row for the expanded path. Any query error is
        /// swallowed and counts as not found.
        /// </summary>
        private bool FileFound(string file, WindowsScanResult scan, ManagementScope scope)
        {
            var getFile   = _registryConfigManager.MakePathOK(scan.BasicScan, file);	            //make variables OK
            
            // Each backslash is doubled for the WQL string literal, so C:\Dir becomes C:\\Dir.
            getFile = MyStrings.Replace(getFile, "\\", @"\\");

            using (var objFSClass = new ManagementObjectDisposer())
            {
                try
                {
                    // The disposer lives in a using block, so it is disposed whatever the outcome.
                    // The path is inserted between single quotes.
                    var coll = objFSClass.Get($"Select Version,Manufacturer,Filesize,CreationDate,LastAccessed,LastModified from CIM_Datafile Where Name = '{getFile}'", scope, ManagementObjectDisposer.DefaultEnumerationSettings).ToList();
                    if (coll.Count > 0)
                    {
                        return true;
                    }
                }
                catch
                {
                    // ignored
                }
            }

            // Reached when the query finds no row or throws.
            return false;
        }
        #endregion
    }
}
