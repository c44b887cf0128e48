/*
 * Declares the WMI queries a scanner runs against one machine, each returning a list of
 * ScanCollection for one area such as BIOS, disks, users or SQL Server. Most take no arguments.
 * The user and group queries take a computer name, five queries take a start date, and the SQL
 * detail queries take a service name or a database path. Several areas come in two forms, a
 * current one and a PreWinVista, PreVista, PreWin10 or ReducedData one, with two bool probes
 * beside them; the interface does not choose between the forms, so the caller must.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Scanning.Windows.Wmi.Models;

namespace Ralvorix.Scanning.Windows.Wmi.Interfaces
{
    public interface IWmiQueries
    {
        /// <summary>
        /// The contract fixes only the return type; whether a failed query gives an empty list,
        /// null or an exception is left to each implementation.
        /// </summary>
        List<ScanCollection> GetSystemInfo();

        List<ScanCollection> GetDiskPartition();

        List<ScanCollection> GetDisplayConfig();

        List<ScanCollection> GetDisplayControllerConfig();

        List<ScanCollection> GetIdeController();

        List<ScanCollection> GetInfrared();

        List<ScanCollection> GetKeyboard();

        List<ScanCollection> GetNetworkClient();

        List<ScanCollection> GetOnboardDevice();

        List<ScanCollection> GetPostModem();

        List<ScanCollection> GetQuickFix();

        List<ScanCollection> GetScsi();

        List<ScanCollection> GetSerialPort();

        List<ScanCollection> GetSound();

        List<ScanCollection> GetTape();

        List<ScanCollection> GetUsbController();

        List<ScanCollection> GetVideoController();

        List<ScanCollection> GetPageFile();

        List<ScanCollection> GetParallelPort();

        List<ScanCollection> GetPcmCia();

        List<ScanCollection> GetPointing();

        List<ScanCollection> GetPortableBattery();

        List<ScanCollection> GetPortConnector();

        List<ScanCollection> GetHardDisk();

        List<ScanCollection> GetAutoRun();

        List<ScanCollection> GetShares();

        List<ScanCollection> GetBus();

        List<ScanCollection> GetBootConfig();

        List<ScanCollection> GetCompSysProd();

        List<ScanCollection> GetCdRom();

        List<ScanCollection> GetBattery();

        List<ScanCollection> GetBaseBoard();

        List<ScanCollection> GetDesktop();

        List<ScanCollection> GetDesktopMon();

        List<ScanCollection> GetServices();

        List<ScanCollection> GetSystemEnclosure();

        List<ScanCollection> GetMemoryArray();

        List<ScanCollection> GetFeatures();
        List<ScanCollection> GetProcess();
        List<ScanCollection> GetNetwork();

        List<ScanCollection> GetBios();

        /// <summary>
        /// The caller supplies the computer name here, while the hardware queries above take no
        /// target.
        /// </summary>
        List<ScanCollection> GetUsers(string computerName);

        List<ScanCollection> GetOsRecovery();

        List<ScanCollection> GetPrinters();

        List<ScanCollection> GetGroups(string computerName);

        List<ScanCollection> GetLocalAccountGroups(string computerName);

        /// <summary>
        /// Both the reduced and the full processor query exist side by side, and nothing in the
        /// contract ties either one to CanGetProcessorCoreData.
        /// </summary>
        List<ScanCollection> GetProcessorReducedData();
        List<ScanCollection> GetProcessor();

        /// <summary>
        /// Returns only a yes or no answer, with no scan data.
        /// </summary>
        bool CanGetProcessorCoreData();
        List<ScanCollection> GetMemory();
        /// <summary>
        /// Alternative form of GetMemory; both return the same type, so a caller can use either in
        /// the same place.
        /// </summary>
        List<ScanCollection> GetMemoryPreWin10();

        List<ScanCollection> GetNetworkAdapterPreWinVista();

        List<ScanCollection> GetNetworkAdapter();

        List<ScanCollection> GetVolumes();

        List<ScanCollection> GetFloppyPreWinVista();
        List<ScanCollection> GetFloppy();

        List<ScanCollection> GetAntivirusPreWinVista();
        List<ScanCollection> GetAntivirus();
        List<ScanCollection> GetTpm();
        List<ScanCollection> GetEncryptableVolume();
        List<ScanCollection> GetWinSat();

        /// <summary>
        /// Function to query only the current user property from the WMI compsystem. This to avoid network issues
        /// </summary>
        List<ScanCollection> GetCompSystemReducedData();

        List<ScanCollection> GetCompSystem();
        bool CanGetLogicalProcessorData();
        List<ScanCollection> GetOs();

        List<ScanCollection> GetOsPreVista();

        /// <summary>
        /// The caller passes the DateTime in; GetSystemUptime below reads uptime without one.
        /// </summary>
        List<ScanCollection> GetUptime(DateTime startDate);

        List<ScanCollection> GetEventLogs(DateTime startDate);

        List<ScanCollection> GetOsInfo(DateTime startDate);

        List<ScanCollection> GetComputerSystem(DateTime startDate);

        List<ScanCollection> GetComputerSystemProductInfo(DateTime startDate);
        List<ScanCollection> GetMacAddress();
        List<ScanCollection> GetDomainRole();
        List<ScanCollection> GetSystemUptime();

        /// <summary>
        /// Three separate ways of reading the current user; the interface sets no order for trying
        /// them.
        /// </summary>
        List<ScanCollection> GetCurrentUserFromComputerSystem();

        List<ScanCollection> GetCurrentUserFromExplorerProcess();

        List<ScanCollection> GetCurrentUserFromLogonSession();

        List<ScanCollection> GetSqlServerDatabases();

        List<ScanCollection> GetSqlServerServices();

        /// <summary>
        /// Takes the service name as a plain string from the caller; GetDatabaseDetails likewise
        /// takes a database path.
        /// </summary>
        List<ScanCollection> GetSqlServiceDetails(string serviceName);

        List<ScanCollection> GetDatabaseDetails(string dbPath);
        
        List<ScanCollection> GetSharePermissions();

        List<ScanCollection> GetUsbControllerDevices();

        List<ScanCollection> GetPnpEntities();

        /// <summary>
        /// Needs both the computer name and the group name, unlike GetGroups, which takes the
        /// computer name alone.
        /// </summary>
        List<ScanCollection> GetGroupUsers(string computerName, string groupName);
    }
}
