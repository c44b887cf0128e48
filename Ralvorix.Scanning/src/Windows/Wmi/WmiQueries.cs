/*
 * Builds WQL queries for hardware, operating system, user, service, security and file data on a
 * Windows machine and passes them to a shared WmiScanner. The scanner runs each query against the
 * chosen namespace and returns the rows as ScanCollection lists tagged with a WmiSection. Most
 * methods are a single call with a fixed query. Where a query takes a parameter, the value is
 * passed through EscapeWqlString, checked against a path pattern, or rendered as a DMTF datetime
 * before it goes into the query text. GetCompSystem first probes whether a column can be queried
 * and chooses a full or reduced query from the result. Several methods only return query text, and
 * paired methods such as GetOs and GetOsPreVista offer alternative column sets.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Text.RegularExpressions;
using Ralvorix.Scanning.Windows.Wmi.Enums;
using Ralvorix.Scanning.Windows.Wmi.Interfaces;
using Ralvorix.Scanning.Windows.Wmi.Models;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Wmi;
using Ralvorix.Service.Utilities.Credentials;

namespace Ralvorix.Scanning.Windows.Wmi
{
    /// <summary>
    /// Implements IWmiQueries. A subclass can override the virtual methods one at a time while
    /// every other query still goes through the same scanner.
    /// </summary>
    public class WmiQueries : IWmiQueries
    {
        /// <summary>
        /// The scanner that executes every query in this class. It is set once in the constructor,
        /// and because it is protected, an overriding method in a subclass can issue its own
        /// queries through it.
        /// </summary>
        protected readonly WmiScanner WmiScanner;
        /// <summary>
        /// The cluster query strings are public readonly instance fields rather than inline
        /// literals, so callers can read the exact text. The MSCluster classes they select from
        /// belong to Windows failover clustering.
        /// </summary>
        public readonly string GetSqlCluster = @"select Name from MSCluster_ResourceGroup where Type='SQL Server'";
        /// <summary>
        /// This text is identical to GetWindowsClusterNodeObjects, so either field returns the
        /// names of the cluster nodes.
        /// </summary>
        public readonly string GetSqlClusterNode = @"select Name from MSCluster_Node";
        /// <summary>
        /// Matches child namespaces whose Name begins with ComputerManagement.
        /// GetSqlServerDatabases runs this query in the SqlServer namespace, so the versioned
        /// management namespaces under it are listed.
        /// </summary>
        public readonly string GetSqlServerNameSpaces = @"SELECT * FROM __namespace Where Name like 'ComputerManagement%'";
        public readonly string GetWindowsClusterObjects = @"SELECT DomainName,ID,Name FROM MSCluster_Cluster";
        public readonly string GetWindowsClusterNodeObjects = @"select Name from MSCluster_Node";
        /// <summary>
        /// Each resource row carries OwnerNode, which lets a resource be mapped to the node that
        /// currently hosts it.
        /// </summary>
        public readonly string GetWindowsClusterResourceObjects = @"SELECT Name,OwnerNode,Cluster FROM MSCluster_Resource";
        /// <summary>
        /// Stores the scanner as given. Every query method here delegates to it, so it must be
        /// usable before any query is made.
        /// </summary>
        public WmiQueries(WmiScanner wmiScanner)
        {
            WmiScanner = wmiScanner;
        }

        public List<ScanCollection> GetSystemInfo()
        {
            // Unlike most queries here, this one targets the WmiSubKeys.Wmi namespace instead of
            // CimV2, because MSSystemInformation is defined there.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.Wmi, "SELECT * FROM MSSystemInformation", WmiSection.MSSYSTEMINFORMATION, true);
        }

        public List<ScanCollection> GetDiskPartition()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"Select BlockSize,Index,NumberOfBlocks,StartingOffset From Win32_DiskPartition", WmiSection.DISKPARTITION, true);
        }

        public List<ScanCollection> GetDisplayConfig()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT TerminatorDPI From Win32_DisplayConfiguration", WmiSection.DISPLAYCONF, true);
        }

        public List<ScanCollection> GetDisplayControllerConfig()
        {
            // The IsPrimaryController filter drops configuration rows for secondary display
            // controllers.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT AdapterDACType,BitsPerPixel From Win32_DisplayControllerConfiguration WHERE IsPrimaryController = 1", WmiSection.DISPLAYCONTRCONF, true);
        }

        public List<ScanCollection> GetIdeController()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT DeviceID,Name,Manufacturer From Win32_IdeController", WmiSection.IDECONTROLLER, true);
        }

        public List<ScanCollection> GetInfrared()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT * From Win32_Infrared", WmiSection.INFRARED, true);
        }

        public List<ScanCollection> GetKeyboard()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Caption,Layout,DeviceID,Manufacturer From Win32_Keyboard", WmiSection.KEYBOARD, true);
        }

        public List<ScanCollection> GetNetworkClient()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Manufacturer,Name From Win32_NetworkClient", WmiSection.NETWORKCLIENT, true);
        }

        public List<ScanCollection> GetOnboardDevice()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT * from Win32_OnBoardDevice", WmiSection.ONBOARDDEVICE, true);
        }

        public List<ScanCollection> GetPostModem()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Name,Manufacturer From Win32_POTSModem", WmiSection.POTSMODEM, true);
        }

        public List<ScanCollection> GetQuickFix()
        {
            // Each row is one installed update, with its hotfix identifier, its description and
            // the account that installed it.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Installedby,Hotfixid,Description FROM win32_quickfixengineering", WmiSection.QUICKFIX, true);
        }

        public List<ScanCollection> GetScsi()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Name,Manufacturer From Win32_SCSIController", WmiSection.SCSI, true);
        }

        public List<ScanCollection> GetSerialPort()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Name,DeviceID From Win32_SerialPort", WmiSection.SERIALPORT, true);
        }

        public List<ScanCollection> GetSound()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Name,Manufacturer From Win32_SoundDevice", WmiSection.SOUND, true);
        }

        public List<ScanCollection> GetTape()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Name,Manufacturer From Win32_TapeDrive", WmiSection.TAPE, true);
        }

        public List<ScanCollection> GetUsbController()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Name,Status,PNPDeviceID FROM Win32_USBController", WmiSection.USBCONTROLLER, true);
        }

        public List<ScanCollection> GetVideoController()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Caption,Name,Status From Win32_VideoController", WmiSection.VIDEOCONTROLLER, true);
        }

        public List<ScanCollection> GetPageFile()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Name,FileSize FROM Win32_PageFile", WmiSection.PAGEFILE, true);
        }

        public List<ScanCollection> GetParallelPort()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Status,Name,DeviceID FROM Win32_ParallelPort", WmiSection.PARALLELPORT, true);
        }

        public List<ScanCollection> GetPcmCia()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Name FROM Win32_PCMCIAController", WmiSection.PCMCIA, true);
        }

        public List<ScanCollection> GetPointing()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Description FROM Win32_PointingDevice ", WmiSection.POINTING, true);
        }

        public List<ScanCollection> GetPortableBattery()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT * FROM Win32_PortableBattery", WmiSection.PORTABLEBATTERY, true);
        }

        public List<ScanCollection> GetPortConnector()
        {
            // Connectors with no external designator are filtered out by WMI itself, so only
            // labelled ports come back.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT ExternalReferenceDesignator FROM Win32_PortConnector WHERE ExternalReferenceDesignator is not NULL", WmiSection.PORTCONNECTOR, true);
        }

        public List<ScanCollection> GetHardDisk()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Name,Size,Model,Status,FirmwareRevision,Index,InterfaceType,MediaType,SerialNumber,Manufacturer,DeviceID FROM Win32_DiskDrive", WmiSection.HARDDISK, true);
        }

        public List<ScanCollection> GetAutoRun()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Caption,SettingID,Command,Location,UserName,User,StartMode,Description FROM Win32_StartupCommand", WmiSection.AUTORUN, true);
        }

        public List<ScanCollection> GetShares()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT * FROM Win32_Share", WmiSection.SHARES, true);
        }

        public List<ScanCollection> GetBus()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Manufacturer,Caption,Name,Description From Win32_Bus", WmiSection.BUS, true);
        }

        public List<ScanCollection> GetBootConfig()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Name, Caption,BootDirectory,ConfigurationPath,Description FROM Win32_BootConfiguration", WmiSection.BOOTCONFIG, true);
        }

        public List<ScanCollection> GetCompSysProd()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Name,IdentifyingNumber,Vendor,Description FROM Win32_ComputerSystemProduct", WmiSection.COMPSYSPROD, true);
        }

        public List<ScanCollection> GetCdRom()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Description,Drive FROM Win32_CDROMDrive", WmiSection.CDROM, true);
        }

        public List<ScanCollection> GetBattery()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Caption,Name,Chemistry,DesignCapacity,DesignVoltage FROM Win32_Battery", WmiSection.BATTERY, true);
        }

        public List<ScanCollection> GetBaseBoard()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT * FROM Win32_BaseBoard", WmiSection.BASEBOARD, true);
        }

        public List<ScanCollection> GetDesktop()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Name,Wallpaper FROM Win32_Desktop", WmiSection.DESKTOP, true);
        }

        public List<ScanCollection> GetDesktopMon()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT MonitorManufacturer,MonitorType,PixelsPerXLogicalInch,PixelsPerYLogicalInch,ScreenHeight,ScreenWidth FROM Win32_DesktopMonitor", WmiSection.DESKTOPMON, true);
        }

        public List<ScanCollection> GetServices()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT ProcessId,Name,StartName,State,StartMode,Status,ErrorControl,PathName,Caption FROM Win32_Service", WmiSection.SERVICES, true);
        }

        public List<ScanCollection> GetSystemEnclosure()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT * FROM Win32_SystemEnclosure", WmiSection.SYSTEMENCLOSURE, true);
        }

        public List<ScanCollection> GetMemoryArray()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Description, Caption, MemoryDevices FROM Win32_PhysicalMemoryArray", WmiSection.MEMORYARRAY, true);
        }

        public List<ScanCollection> GetFeatures()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT * FROM Win32_OptionalFeature", WmiSection.FEATURES, true);
        }

        /// <summary>
        /// Selects only Caption and ProcessId. GetIeExplorerProcess reads every column of every
        /// process and uses the same PROCESS section.
        /// </summary>
        public virtual List<ScanCollection> GetProcess()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Caption,ProcessId FROM Win32_Process", WmiSection.PROCESS, true);
        }

        public virtual List<ScanCollection> GetNetwork()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT ServiceName,Caption FROM Win32_NetworkAdapter WHERE NOT ServiceName = NULL", WmiSection.NETWORK, true);
        }

        public virtual List<ScanCollection> GetBios()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT SerialNumber,ReleaseDate,Name,Manufacturer,Version,ListofLanguages,Description From Win32_BIOS", WmiSection.BIOS, true);
        }

        public virtual List<ScanCollection> GetUsers(string computerName)
        {
            // The computer name is run through EscapeWqlString before it is placed between the
            // single quotes of the systemname literal.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT * FROM Win32_SystemUsers WHERE systemname='" + computerName.EscapeWqlString() + @"'", WmiSection.USERS, true);
        }
        public virtual List<ScanCollection> GetOsRecovery()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT RebootOnSystemMemoryDump,LastCrashdumpLocation,LastCrashdumpTime FROM Win32_OSRecoveryConfiguration", WmiSection.OSRECOVERY, true);
        }
        public virtual List<ScanCollection> GetPrinters()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Name,PortName,DriverName FROM Win32_Printer", WmiSection.PRINTERS, true);
        }
        public virtual List<ScanCollection> GetGroups(string computerName)
        {
            // Reads the groups whose Domain is the given computer name, that is its local groups.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT * FROM Win32_Group WHERE Domain='" + computerName.EscapeWqlString() + @"'", WmiSection.GROUPS, true);
        }

        public virtual List<ScanCollection> GetLocalAccountGroups(string computerName)
        {
            // Reads every CIM_Group instance with all of its properties and tags the rows GROUPS,
            // the same section that GetGroups uses.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "select * from CIM_Group", WmiSection.GROUPS, true);
        }

        public List<ScanCollection> GetProcessorReducedData()
        {
            // Same columns as GetProcessor, minus NumberOfLogicalProcessors.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT CurrentClockSpeed,AddressWidth,MaxClockSpeed,NumberOfCores,Family From Win32_Processor", WmiSection.PROCESSOR, true);
        }

        public List<ScanCollection> GetProcessor()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT CurrentClockSpeed,AddressWidth,MaxClockSpeed,NumberOfLogicalProcessors,NumberOfCores,Family From Win32_Processor", WmiSection.PROCESSOR, true);
        }

        /// <summary>
        /// Asks the scanner, through WMIQueryValid, whether Win32_Processor on the target accepts a
        /// query on NumberOfCores. Both processor queries above select that column.
        /// </summary>
        public bool CanGetProcessorCoreData()
        {
            return WmiScanner.WMIQueryValid("Select NumberOfCores From Win32_Processor", WmiSubKeys.CimV2, false);
        }

        public List<ScanCollection> GetMemory()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT BankLabel,FormFactor,Capacity,Speed,TypeDetail,AddressWidth,TotalPhysicalMemory,TotalVisibleMemorySize,Description From Win32_PhysicalMemory, Win32_PhysicalMemoryArray, Win32_ComputerSystem, Win32_OperatingSystem", WmiSection.MEMORY, true);
        }

        public List<ScanCollection> GetMemoryPreWin10()
        {
            // Reads only the six per-module columns from Win32_PhysicalMemory. GetMemory requests
            // these same six columns plus the memory totals it names from other classes.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT BankLabel,FormFactor,Capacity,Speed,TypeDetail,AddressWidth From Win32_PhysicalMemory", WmiSection.MEMORY, true);
        }

        public List<ScanCollection> GetNetworkAdapterPreWinVista()
        {
            // Keeps IP-enabled configurations that have a subnet. GetNetworkAdapter adds the Index
            // and IPAddress columns and a wider filter.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT InterfaceIndex,Description,DHCPServer,IPSubnet,MACAddress,DNSDomain FROM Win32_NetworkAdapterConfiguration WHERE NOT(IPSubnet is NULL) AND IPEnabled = True", WmiSection.NETWORKADAPTER, true);
        }

        public List<ScanCollection> GetNetworkAdapter()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT InterfaceIndex,Description,DHCPServer,IPSubnet,MACAddress,DNSDomain,Index,IPAddress FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = True AND (PhysicalAdapter = True OR IPSubnet is NOT NULL)", WmiSection.NETWORKADAPTER, true);
        }
        public List<ScanCollection> GetVolumes()
        {
            // DriveType 2 is a removable disk. A USB stick mounted without a drive letter still
            // matches through the first test, and any volume with a letter matches through the
            // second. A fixed volume mounted only as a folder path matches neither test.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"Select DeviceID,DriveType,Name,Caption,Label,FileSystem,FreeSpace,Size From Win32_Volume Where DriveType = 2 OR Driveletter IS NOT NULL", WmiSection.VOLUME, true);
        }

        public List<ScanCollection> GetFloppyPreWinVista()
        {
            // The LIKE pattern '%FLOPPY%' requires the full word anywhere in DeviceId.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Name,Description,PNPDeviceID,BytesPerSector,FileSystem,FreeSpace,Nbr_Sectors,Size,Type,DriveLetter,Label FROM Win32_DiskDrive, Win32_DiskPartition, Win32_LogicalDiskToPartition, Win32_LogicalDisk WHERE Win32_DiskDrive.DeviceId LIKE '%FLOPPY%'", WmiSection.FLOPPY, true);
        }

        public List<ScanCollection> GetFloppy()
        {
            // The pattern '%FLOP%' is looser than the pre-Vista one. A DeviceId containing FLOPPY
            // matches both queries, but one containing only FLOP matches just this one.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Name,Description,PNPDeviceID,BytesPerSector,FileSystem,FreeSpace,Nbr_Sectors,Size,Type,DriveLetter,Label FROM Win32_DiskDrive, Win32_DiskPartition, Win32_LogicalDiskToPartition, Win32_LogicalDisk WHERE Win32_DiskDrive.DeviceId LIKE '%FLOP%'", WmiSection.FLOPPY, true);
        }

        public List<ScanCollection> GetAntivirusPreWinVista()
        {
            // Same query as GetAntivirus, but run in the SecurityCenter namespace instead of
            // SecurityCenter2.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.SecurityCenter, @"Select pathToSignedProductExe From AntiVirusProduct", WmiSection.ANTIVIRUS, true);
        }
        public List<ScanCollection> GetAntivirus()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.SecurityCenter2, @"Select pathToSignedProductExe From AntiVirusProduct", WmiSection.ANTIVIRUS, true);
        }
        public List<ScanCollection> GetTpm()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.MicrosoftTPM, @"Select IsEnabled_InitialValue,IsActivated_InitialValue,IsOwned_InitialValue,SpecVersion,ManufacturerID,ManufacturerIdTxt,PhysicalPresenceVersionInfo,ManufacturerVersion,ManufacturerVersionInfo FROM Win32_TPM", WmiSection.TPM, true);
        }
        public List<ScanCollection> GetEncryptableVolume()
        {
            // ProtectionStatus 0 means protection is off, so only the drive letters of unprotected
            // volumes come back.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.MicrosoftVolumeEncryption, @"Select DriveLetter From Win32_EncryptableVolume WHERE ProtectionStatus = 0", WmiSection.ENCRYPTABLEVOLUME, true);
        }
        public List<ScanCollection> GetWinSat()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT D3DScore,CPUScore,DiskScore,GraphicsScore,MemoryScore FROM Win32_WinSat", WmiSection.WINSAT, true);
        }

        public List<ScanCollection> GetCompSystemReducedData()
        {
            // The fallback column set. It leaves out Manufacturer, Model, SystemType and
            // NumberOfLogicalProcessors.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Domain,Name,PCSystemType,PartOfDomain,TotalPhysicalMemory From Win32_ComputerSystem", WmiSection.COMPSYSTEM, true);
        }

        public virtual List<ScanCollection> GetCompSystem()
        {
            // The probe costs one extra query but keeps the full column list from being sent to a
            // target that rejects NumberOfLogicalProcessors.
            if (CanGetLogicalProcessorData())
            {
                return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Domain,Name,PCSystemType,PartOfDomain,TotalPhysicalMemory,Manufacturer,Model,SystemType,NumberOfLogicalProcessors From Win32_ComputerSystem", WmiSection.COMPSYSTEM, true);
            }
            // Reached when the probe fails, so the caller still gets the domain, name, system type
            // and memory columns under the same COMPSYSTEM section.
            return GetCompSystemReducedData();
        }

        public bool CanGetLogicalProcessorData()
        {
            // Passes false to WMIQueryValid, as CanGetProcessorCoreData does. The result decides
            // which column set GetCompSystem sends.
            return WmiScanner.WMIQueryValid("Select NumberOfLogicalProcessors From Win32_ComputerSystem", WmiSubKeys.CimV2, false);
        }

        public virtual List<ScanCollection> GetOs()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Caption,WindowsDirectory,Name,ServicePackMajorVersion, OSLanguage, LastBootUpTime, CSDVersion, Version, Locale, WindowsDirectory, OperatingSystemSKU FROM Win32_OperatingSystem", WmiSection.OS, true);
        }

        public List<ScanCollection> GetOsPreVista()
        {
            // Reduced OS query. It drops LastBootUpTime, CSDVersion, Version, Locale and
            // OperatingSystemSKU compared with GetOs, and tags the rows with the same OS section.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT Caption,WindowsDirectory,Name,ServicePackMajorVersion,OSLanguage From Win32_OperatingSystem", WmiSection.OS, true);
        }
        public List<ScanCollection> GetUptime(DateTime startDate)
        {
            // ToDmtfDateTime renders startDate as a DMTF datetime string, with its UTC offset in
            // minutes, which is the form WMI datetime properties use. An instance matches only
            // when the last boot is later than startDate, so a machine that has not rebooted since
            // then produces no row.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select LastBootUpTime From Win32_OperatingSystem where LastBootUpTime > '" + ManagementDateTimeConverter.ToDmtfDateTime(startDate) + "'", WmiSection.UPTIME, true);
        }

        public List<ScanCollection> GetEventLogs(DateTime startDate)
        {
            // Uses the same DMTF rendering as GetUptime. Only event log files modified after
            // startDate match, and the FileType test narrows them further.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select LogFile From Win32_NtEventlogFile where LastModified > '" + ManagementDateTimeConverter.ToDmtfDateTime(startDate) + "'" + " and FileType = 0", WmiSection.EVENTLOG, true);
        }

        public List<ScanCollection> GetOsInfo(DateTime startDate)
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select WindowsDirectory From Win32_OperatingSystem", WmiSection.UNKNOWN, true);
        }

        public List<ScanCollection> GetComputerSystem(DateTime startDate)
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select * From Win32_ComputerSystem", WmiSection.EVENTLOG, true);
        }

        public List<ScanCollection> GetComputerSystemProductInfo(DateTime startDate)
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select * from Win32_ComputerSystemProduct", WmiSection.UNKNOWN, true);
        }

        public List<ScanCollection> GetMacAddress()
        {
            // Configurations without a MAC address are excluded inside WMI, so no null MAC row
            // comes back.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select MACAddress From Win32_NetworkAdapterConfiguration Where MACAddress is not NULL", WmiSection.UNKNOWN, true);
        }

        public List<ScanCollection> GetDomainRole()
        {
            // DomainRole values 4 and 5 are the backup and primary domain controller roles. A
            // workstation or member server, at 3 or below, has no matching instance.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select DomainRole from Win32_ComputerSystem where DomainRole > 3", WmiSection.UNKNOWN, true);
        }

        public List<ScanCollection> GetSystemUptime()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select * From Win32_OperatingSystem ", WmiSection.UNKNOWN, true);
        }

        public List<ScanCollection> GetCurrentUserFromComputerSystem()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select UserName From Win32_ComputerSystem where UserName is not NULL", WmiSection.UNKNOWN, true);
        }

        public List<ScanCollection> GetCurrentUserFromExplorerProcess()
        {
            // Reads every column of each process named explorer.exe. Each signed-in session can
            // run its own copy, so more than one row can come back.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select * From Win32_Process where Name = 'explorer.exe'", WmiSection.UNKNOWN, true);
        }

        public List<ScanCollection> GetCurrentUserFromLogonSession()
        {
            // LogonType 2 is an interactive logon and 10 is a remote interactive logon, so both
            // console and remote desktop sessions are included.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select * From Win32_LogonSession where LogonType = 10 or LogonType = 2", WmiSection.UNKNOWN, true);
        }

        public virtual List<ScanCollection> GetSqlServerDatabases()
        {
            // Runs the namespace listing in the SqlServer subkey instead of CimV2, so the rows
            // describe namespaces below it rather than class instances.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.SqlServer, GetSqlServerNameSpaces, WmiSection.UNKNOWN, true);
        }

        public virtual List<ScanCollection> GetSqlServerServices()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.SqlServer, @"Select * from Win32_Service where Name like '%SQL%'", WmiSection.UNKNOWN, true);
        }

        public List<ScanCollection> GetSqlServiceDetails(string serviceName)
        {
            // An exact name match, with the service name passed through EscapeWqlString before it
            // goes between the quotes.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.SqlServer, @"Select * from Win32_Service where Name = '" + serviceName.EscapeWqlString() + @"'", WmiSection.UNKNOWN, true);
        }

        public List<ScanCollection> GetDatabaseDetails(string dbPath)
        {
            // make sure it is a valid file path to avoid query injection
            ThrowExceptionIfDbPathInvalid(dbPath);
            // dbPath is inserted without EscapeWqlString. The check above already rejects any path
            // containing an apostrophe, so the single-quoted literal cannot be closed early.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select * from CIM_DataFile Where Name = '" + dbPath + @"'", WmiSection.UNKNOWN, true);
        }

        public List<ScanCollection> GetSharePermissions()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select Path from Win32_Share", WmiSection.UNKNOWN, true);
        }

        public List<ScanCollection> GetUsbControllerDevices()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select Description FROM Win32_USBControllerDevice", WmiSection.UNKNOWN, true);
        }

        public List<ScanCollection> GetPnpEntities()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "SELECT Caption,PNPClass FROM Win32_PNPEntity", WmiSection.UNKNOWN, true);
        }

        public List<ScanCollection> GetGroupUsers(string computerName, string groupName)
        {
            // The condition compares GroupComponent with a Win32_Group object path. With
            // computerName PC1 and groupName Admins, the WHERE clause reads GroupComponent =
            // 'Win32_Group.Domain="PC1",Name="Admins"'. The doubled quotes in the verbatim strings
            // each produce one double quote.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"Select * from Win32_GroupUser where GroupComponent = 'Win32_Group.Domain=""" + computerName.EscapeWqlString() + @""",Name=""" + groupName.EscapeWqlString() + @"""'", WmiSection.UNKNOWN, true);
        }

        public List<string> ScanCertificatesViaWmiAndRegistry(string scanDestination, ManagementScope omsRegistry, ConnectionOptions connectionOptions, ICredential credential)
        {
            // Reads the keys under the system certificate store path in HKLM through the supplied
            // registry scope and connection options, and returns the list from WmiUtils without
            // changes.
            var certificates = WmiUtils.GetRegistryKeysWithWmi(@"SOFTWARE\Microsoft\SystemCertificates", omsRegistry, connectionOptions, RegHive.HKLM, false);
            return certificates;
        }

        public string GetAdvancedSqlServiceData(string serviceName)
        {
            // Returns only the query text and runs nothing. The caller chooses the namespace and
            // executes it.
            return "Select * from Win32_Service where Name = '" + serviceName.EscapeWqlString() + @"'";
        }

        public string GetDatabasesForSqlInstances(string dbPath)
        {
            // make sure it is a valid file path to avoid query injection
            ThrowExceptionIfDbPathInvalid(dbPath);
            // Applies the same path check as GetDatabaseDetails before the unescaped path is
            // placed in the literal. An invalid path throws here, before any text is returned.
            return "Select * from CIM_DataFile Where Name = '" + dbPath + @"'";
        }

        public virtual List<ScanCollection> GetIeExplorerProcess()
        {
            // Returns every column of every running process. For a large process list this can be
            // much bigger than the result of GetProcess.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, @"SELECT * FROM Win32_Process",
                WmiSection.PROCESS, true);
        }

        public List<ScanCollection> GetUserNameFromComputerSystem()
        {
            // Same query text as GetCurrentUserFromComputerSystem. The only difference is that the
            // rows are tagged USERS instead of UNKNOWN.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select UserName From Win32_ComputerSystem where UserName is not NULL", WmiSection.USERS, true);
        }

        public string GetFileScanningQuery(string fileToScan)
        {
            // Unlike the database path methods, this file name goes through EscapeWqlString
            // instead of a pattern check, so any extension is accepted.
            var scanQuery = "Select * from CIM_DataFile Where Name ='" + fileToScan.EscapeWqlString() + @"'";
            return scanQuery;
        }

        public string GetWmiMonitorId(string instanceName)
        {
            // Only builds the query text. WmiMonitorID belongs to the root\wmi namespace, so
            // whoever runs this query must target that namespace rather than CimV2.
            return "SELECT UserFriendlyName FROM WmiMonitorID WHERE InstanceName=" + "'" + instanceName.EscapeWqlString() + @"'";
        }

        private static void ThrowExceptionIfDbPathInvalid(string dbPath)
        {
            // The IsNullOrEmpty check runs first because Regex.IsMatch throws on null input. The
            // pattern accepts a drive letter with a backslash, such as C:\data\db.mdf, or a UNC
            // path starting with two backslashes, such as \\srv\share\db.ldf. Between that prefix
            // and the extension, any character except an apostrophe is allowed. The match is
            // case-sensitive, so C:\data\DB.MDF is rejected.
            if (string.IsNullOrEmpty(dbPath) || !Regex.IsMatch(dbPath, @"^(([a-zA-Z]\:)|(\\))\\[^']+\.(mdf|ldf)$"))
            {
                // The message includes the rejected value. For a null path it ends right after
                // "given ".
                throw new ArgumentException("Invalid Path given " + dbPath);
            }
        }
    }
}
