using System;
using System.ComponentModel;

namespace Ralvorix.Service.Domain.Enums
{
    /// <summary>
    /// Enum that corresponds to the Wait time tags in Ls AD
    /// Add any new tags at the end
    /// </summary>
    public enum WaitTimeType
    {
        /// <summary>
        /// Autorun
        /// </summary>
        Autorun = 1,
        /// <summary>
        /// Baseboard
        /// </summary>
        Baseboard,
        /// <summary>
        /// Battery
        /// </summary>
        Battery,
        /// <summary>
        /// Bios
        /// </summary>
        Bios,
        /// <summary>
        /// Bootconfig
        /// </summary>
        Bootconfig,
        /// <summary>
        /// Bus
        /// </summary>
        Bus,
        /// <summary>
        /// Cdrom
        /// </summary>
        Cdrom,
        /// <summary>
        /// Codec
        /// </summary>
        Codec,
        /// <summary>
        /// Comapplication
        /// </summary>
        Comapplication,
        /// <summary>
        /// Componentcat
        /// </summary>
        Componentcat,
        /// <summary>
        /// Compsysprod
        /// </summary>
        Compsysprod,
        /// <summary>
        /// Compsystem
        /// </summary>
        Compsystem,
        /// <summary>
        /// Dcomapp
        /// </summary>
        Dcomapp,        
        /// <summary>
        /// Desktop
        /// </summary>
        Desktop,
        /// <summary>
        /// Desktopmon
        /// </summary>
        Desktopmon,
        /// <summary>
        /// Diskpartition
        /// </summary>
        Diskpartition,
        /// <summary>
        /// Displayconf
        /// </summary>
        Displayconf,
        /// <summary>
        /// Displaycontrconf
        /// </summary>
        Displaycontrconf,
        /// <summary>
        /// Environment
        /// </summary>
        Environment,
        /// <summary>
        /// Files
        /// </summary>
        Files,
        /// <summary>
        /// Floppy
        /// </summary>
        Floppy,
        /// <summary>
        /// Groups
        /// </summary>
        Groups,
        /// <summary>
        /// Harddisk
        /// </summary>
        Harddisk,
        /// <summary>
        /// Idecontroller
        /// </summary>
        Idecontroller,
        /// <summary>
        /// Ieactivex
        /// </summary>
        Ieactivex,
        /// <summary>
        /// Iebars
        /// </summary>
        Iebars,
        /// <summary>
        /// Iebho
        /// </summary>
        Iebho,
        /// <summary>
        /// Ieext
        /// </summary>
        Ieext,
        /// <summary>
        /// Infrared
        /// </summary>
        Infrared,
        /// <summary>
        /// Keyboard
        /// </summary>
        Keyboard,
        /// <summary>
        /// Memory
        /// </summary>
        Memory,
        /// <summary>
        /// Memoryarray
        /// </summary>
        Memoryarray,
        /// <summary>
        /// Network
        /// </summary>
        Network,
        /// <summary>
        /// Networkclient
        /// </summary>
        Networkclient,
        /// <summary>
        /// Onboarddevice
        /// </summary>
        Onboarddevice,
        /// <summary>
        /// Windows Operating System
        /// </summary>
        Os,
        /// <summary>
        /// Osrecovery
        /// </summary>
        Osrecovery,
        /// <summary>
        /// Pagefile
        /// </summary>
        Pagefile,
        /// <summary>
        /// Parallelport
        /// </summary>
        Parallelport,        
        /// <summary>
        /// Pcmcia
        /// </summary>
        Pcmcia,
        /// <summary>
        /// Pointing
        /// </summary>
        Pointing,
        /// <summary>
        /// Portablebattery
        /// </summary>
        Portablebattery,
        /// <summary>
        /// Portconnector
        /// </summary>
        Portconnector,
        /// <summary>
        /// Potsmodem
        /// </summary>
        Potsmodem,
        /// <summary>
        /// Printers
        /// </summary>
        Printers,
        /// <summary>
        /// Process
        /// </summary>
        Process,
        /// <summary>
        /// Processor
        /// </summary>
        Processor,
        /// <summary>
        /// Proxy
        /// </summary>
        Proxy,
        /// <summary>
        /// Quickfix
        /// </summary>
        Quickfix,
        /// <summary>
        /// Registry
        /// </summary>
        Registry,
        /// <summary>
        /// Scsi
        /// </summary>
        Scsi,
        /// <summary>
        /// Serialnumber
        /// </summary>
        Serialnumber,
        /// <summary>
        /// Serialport
        /// </summary>
        Serialport,
        /// <summary>
        /// Services
        /// </summary>
        Services,
        /// <summary>
        /// Shares
        /// </summary>
        Shares,
        /// <summary>
        /// Software
        /// </summary>
        Software,
        /// <summary>
        /// Sound
        /// </summary>
        Sound,
        /// <summary>
        /// Systemenclosure
        /// </summary>
        Systemenclosure,
        /// <summary>
        /// Tape
        /// </summary>
        Tape,
        /// <summary>
        /// Usbcontroller
        /// </summary>
        Usbcontroller,
        /// <summary>
        /// Users
        /// </summary>
        Users,
        /// <summary>
        /// Usersingroup
        /// </summary>
        Usersingroup,
        /// <summary>
        /// Videocontroller
        /// </summary>
        Videocontroller,
        /// <summary>
        /// Eventlog
        /// </summary>
        Eventlog,
        /// <summary>
        /// Monitor
        /// </summary>
        Monitor,
        /// <summary>
        /// Mappeddrives
        /// </summary>
        Mappeddrives,
        /// <summary>
        /// Networkadapter
        /// </summary>
        Networkadapter,
        /// <summary>
        /// Sqlserver
        /// </summary>
        Sqlserver,
        /// <summary>
        /// Warranty
        /// </summary>
        Warranty,
        /// <summary>
        /// Warrantyretry
        /// </summary>
        Warrantyretry,
        /// <summary>
        /// Uptime
        /// </summary>
        Uptime,
        /// <summary>
        /// Antivirus
        /// </summary>
        Antivirus,
        /// <summary>
        /// Encryptablevolume
        /// </summary>
        Encryptablevolume,
        /// <summary>
        /// Tpm
        /// </summary>
        Tpm,
        /// <summary>
        /// Winsat
        /// </summary>
        Winsat,
        /// <summary>
        /// Mssysteminformation
        /// </summary>
        Mssysteminformation,
        /// <summary>
        /// Vproamt
        /// </summary>
        Vproamt,        
        /// <summary>
        /// Features
        /// </summary>
        Features = 79,
        /// <summary>
        /// Usbdevices
        /// </summary>
        Usbdevices,
        /// <summary>
        /// Volume
        /// </summary>
        Volume,
        /// <summary>
        /// Exchange
        /// </summary>
        Exchange,
        /// <summary>
        /// Windows Cluster Log
        /// </summary>
        WindowsClusterLog,
        /// <summary>
        /// WindowsCluster follows WindowsClusterLog (83), so it takes 84. Through PrinterDrivers
        /// the implicit values run to 89, which leaves the explicit 90 on LinuxProcessor as the
        /// next free number. Inserting a member anywhere in this run would clash with that value.
        /// </summary>
        WindowsCluster,
        /// <summary>
        /// HyperV takes 85.
        /// </summary>
        HyperV,
        /// <summary>
        /// HyperVLog takes 86.
        /// </summary>
        HyperVLog,
        /// <summary>
        /// SystemDrivers takes 87.
        /// </summary>
        SystemDrivers,
        /// <summary>
        /// PnpSignedDrivers takes 88.
        /// </summary>
        PnpSignedDrivers,
        /// <summary>
        /// PrinterDrivers takes 89, the last value before the explicit 90 below.
        /// </summary>
        PrinterDrivers,

        #region Linux assets
        /// <summary>
        /// The Linux members are pinned to start at 90, so 90 to 93 stay fixed even if the members
        /// above move. Each Description text equals the member name.
        /// </summary>
        [Description("LinuxProcessor")]
        LinuxProcessor = 90,
        [Description("LinuxFiles")]
        LinuxFiles,
        [Description("LinuxUsersAndGroups")]
        LinuxUsersAndGroups,
        [Description("LinuxSoftware")]
        LinuxSoftware,
        #endregion

        /// <summary>
        /// Certificates continues after LinuxSoftware (93) and takes 94. New tags belong after
        /// ReliabilityRecords, as the summary asks.
        /// </summary>
        Certificates,
        /// <summary>
        /// SoftwareMsStoreApps takes 95.
        /// </summary>
        SoftwareMsStoreApps,
        /// <summary>
        /// FirewallRules takes 96.
        /// </summary>
        FirewallRules,

        /// <summary>
        /// ReliabilityRecords takes 97 and is currently the highest value.
        /// </summary>
        ReliabilityRecords,

        // Other names that the agent and the Linux scan use for the same ids.
        Activex = Ieactivex,
        Displaythrough = Displaycontrconf,
        EncryptableVolume = Encryptablevolume,
        Eventlogs = Eventlog,
        Firewall_rules = FirewallRules,
        Hyperveth = HyperV,
        Ieextensions = Ieext,
        Monitors = Monitor,
        Msinformation = Mssysteminformation,
        OS = Os,
        PnpSigneddriver = PnpSignedDrivers,
        PrinterDriver = PrinterDrivers,
        ScanFileinfo = Files,
        ScanHyperVLogs = HyperVLog,
        Serialnumbers = Serialnumber,
        Sharepermissions = Shares,
        Sqlscans = Sqlserver,
        SystemDriver = SystemDrivers,
        UsbDevices = Usbdevices,
        Usersingroups = Usersingroup,
        WindowsCertificates = Certificates,
        WindowsClusterLogs = WindowsClusterLog,
        UnixProcessors = LinuxProcessor,
        ToFileInfo = LinuxFiles,
        Extended = LinuxUsersAndGroups,
        Timeout_10_Minutes = LinuxUsersAndGroups,
        UnixSoftware = LinuxSoftware
    }

    /// <summary>
    /// Ls agent xml tags
    /// </summary>
    public enum XmlTags
    {
        /// <summary>
        /// LSPushVersion
        /// </summary>
        LSPushVersion,
        /// <summary>
        /// EXEVersion
        /// </summary>
        EXEVersion,
        /// <summary>
        /// LSAgentVersion
        /// </summary>
        LsAgentVersion,
        /// <summary>
        /// AssetType
        /// </summary>
        AssetType,
        /// <summary>
        /// Computer_Unique
        /// </summary>
        ComputerUnique,
        /// <summary>
        /// Computer
        /// </summary>
        Computer,        
        /// <summary>
        /// Domain
        /// </summary>
        Domain,
        /// <summary>
        /// Userdomain
        /// </summary>
        Userdomain,
        /// <summary>
        /// Username
        /// </summary>
        Username,
        /// <summary>
        /// LoggedOnUserSID
        /// </summary>
        LoggedOnUserSID,
        /// <summary>
        /// UserUPN
        /// </summary>
        UserUpn,
        /// <summary>
        /// LastKnownIP
        /// </summary>
        LastknownIP,
        /// <summary>
        /// OScode
        /// </summary>
        OScode,
        /// <summary>
        /// SP
        /// </summary>
        SP,
        /// <summary>
        /// Date
        /// </summary>
        Date,
        /// <summary>
        /// Description
        /// </summary>
        Description,
        /// <summary>
        /// PartofDomain
        /// </summary>
        PartofDomain,        
        /// <summary>
        /// Bias
        /// </summary>
        Bias,
        /// <summary>
        /// Uptime
        /// </summary>
        Uptime,
        /// <summary>
        /// Fallback
        /// </summary>
        Fallback,
        /// <summary>
        /// AssetID
        /// </summary>
        AssetId,
        /// <summary>
        /// OSVersion
        /// </summary>
        OSVersion,
        /// <summary>
        /// OSBuildnumber
        /// </summary>
        OSBuildnumber,
        /// <summary>
        /// Macaddress
        /// </summary>
        MacAddress,        
        /// <summary>
        /// Model
        /// </summary>
        Model,
        /// <summary>
        /// Manufacturer
        /// </summary>
        Manufacturer,
        /// <summary>
        /// SerialNumber
        /// </summary>
        SerialNumber,
        /// <summary>
        /// AzureAdJoined
        /// </summary>
        IsAzureAdJoined
    }

    /// <summary>
    /// Input value in VMwareWorkspaceOneUEM Web Service is Platform.
    /// </summary>
    public enum VMwareWorkspaceOneUemPlatform
    {
        /// <summary>
        /// WindowsMobile
        /// </summary>
        WindowsMobile = 1,
        /// <summary>
        /// Apple
        /// </summary>
        Apple,
        /// <summary>
        /// BlackBerry
        /// </summary>
        BlackBerry,
        /// <summary>
        /// Symbian
        /// </summary>
        Symbian,
        /// <summary>
        /// Android
        /// </summary>
        Android,
        /// <summary>
        /// WindowsPhone
        /// </summary>
        WindowsPhone = 8,
        /// <summary>
        /// WindowsPC
        /// </summary>
        WindowsPc,
        /// <summary>
        /// AppleOsX
        /// </summary>
        AppleOsX,
        /// <summary>
        /// WindowsPhone8
        /// </summary>
        WindowsPhone8,
        /// <summary>
        /// WinRT
        /// </summary>
        WinRT,
        /// <summary>
        /// BlackBerry10
        /// </summary>
        BlackBerry10,
        /// <summary>
        /// AppleTV
        /// </summary>
        AppleTV,
        /// <summary>
        /// ChromeBook
        /// </summary>
        ChromeBook = 16,
        /// <summary>
        /// Tizen
        /// </summary>
        Tizen,
        /// <summary>
        /// ZebraPrinter
        /// </summary>
        ZebraPrinter = 101,
        /// <summary>
        /// ToshibaPrinter
        /// </summary>
        ToshibaPrinter,
        /// <summary>
        /// AveryDennisonPrinter
        /// </summary>
        AveryDennisonPrinter,
        /// <summary>
        /// DataMaxONeilPrinter
        /// </summary>
        DataMaxONeilPrinter
    }

    /// <summary>
    /// The numeric values are fixed by explicit assignments. Values 2, 24, 28, 35 and 56 to 58 have
    /// no member, so they must not be reused carelessly.
    /// </summary>
    public enum WebControl
    {
        /// <summary>
        /// AlertReports and ActiveDirectoryUserDepartments share the value 1. Converting 1 back to
        /// a name cannot tell them apart.
        /// </summary>
        AlertReports = 1,
        //the same tag for this and AlertReports
        ActiveDirectoryUserDepartments = 1,
        /// <summary>
        /// RssReader restarts numbering at 3, so the members that follow take 4, 5 and so on.
        /// </summary>
        RssReader = 3,
        /// <summary>
        /// WindowsOsSpOverview takes 4.
        /// </summary>
        WindowsOsSpOverview,
        /// <summary>
        /// ComputerChassisOverview takes 5.
        /// </summary>
        ComputerChassisOverview,
        /// <summary>
        /// ComputerModelOverview takes 6.
        /// </summary>
        ComputerModelOverview,
        /// <summary>
        /// ActiveDirectoryComputersOu takes 7.
        /// </summary>
        ActiveDirectoryComputersOu,
        /// <summary>
        /// ActiveDirectoryUsersOu takes 8.
        /// </summary>
        ActiveDirectoryUsersOu,
        /// <summary>
        /// AssetTypeOverview takes 9.
        /// </summary>
        AssetTypeOverview,
        /// <summary>
        /// LastSeenUsers takes 10.
        /// </summary>
        LastSeenUsers,
        /// <summary>
        /// LastSeenAssets takes 11.
        /// </summary>
        LastSeenAssets,
        /// <summary>
        /// WindowsDomainOverview takes 12.
        /// </summary>
        WindowsDomainOverview,
        /// <summary>
        /// IpLocationsOverview takes 13.
        /// </summary>
        IpLocationsOverview,
        /// <summary>
        /// ScanningStatus takes 14.
        /// </summary>
        ScanningStatus,
        /// <summary>
        /// EventSummary takes 15.
        /// </summary>
        EventSummary,
        /// <summary>
        /// AssetManufacturers takes 16.
        /// </summary>
        AssetManufacturers,
        /// <summary>
        /// SoftarePublishers takes 17. The name stays as spelled, because renaming it changes its
        /// string form.
        /// </summary>
        SoftarePublishers,
        /// <summary>
        /// AssetGroupOverview takes 18.
        /// </summary>
        AssetGroupOverview,
        /// <summary>
        /// WindowsOperatingSystems takes 19.
        /// </summary>
        WindowsOperatingSystems,
        /// <summary>
        /// DataReport takes 20.
        /// </summary>
        DataReport,
        /// <summary>
        /// ChartReport takes 21.
        /// </summary>
        ChartReport,
        /// <summary>
        /// Bookmarks takes 22.
        /// </summary>
        Bookmarks,
        /// <summary>
        /// WebNote takes 23, and 24 is left unassigned.
        /// </summary>
        WebNote,
        /// <summary>
        /// EventFilter is pinned at 25, skipping 24.
        /// </summary>
        EventFilter = 25,
        /// <summary>
        /// RalvorixNews takes 26.
        /// </summary>
        RalvorixNews,
        /// <summary>
        /// ScanserverAssetsOverview takes 27, and 28 is left unassigned.
        /// </summary>
        ScanserverAssetsOverview,
        /// <summary>
        /// ReportSearch is pinned at 29, skipping 28.
        /// </summary>
        ReportSearch = 29,
        /// <summary>
        /// Iframe takes 30.
        /// </summary>
        Iframe,
        /// <summary>
        /// News takes 31.
        /// </summary>
        News,        
        /// <summary>
        /// NewTicket takes 32.
        /// </summary>
        NewTicket,
        /// <summary>
        /// Tickets takes 33.
        /// </summary>
        Tickets,
        /// <summary>
        /// CalendarEvents takes 34, and 35 is left unassigned.
        /// </summary>
        CalendarEvents,
        /// <summary>
        /// ActiveAgents is pinned at 36, skipping 35.
        /// </summary>
        ActiveAgents = 36,
        /// <summary>
        /// HelpdeskReport takes 37.
        /// </summary>
        HelpdeskReport,
        /// <summary>
        /// TimeChart takes 38.
        /// </summary>
        TimeChart,
        /// <summary>
        /// TicketStateStatistics takes 39.
        /// </summary>
        TicketStateStatistics,
        /// <summary>
        /// ActiveUsers takes 40.
        /// </summary>
        ActiveUsers,
        /// <summary>
        /// ServiceLevelAgreement takes 41.
        /// </summary>
        ServiceLevelAgreement,
        /// <summary>
        /// MonthlyTicketsOverview takes 42.
        /// </summary>
        MonthlyTicketsOverview,
        /// <summary>
        /// TicketInfoMeter takes 43.
        /// </summary>
        TicketInfoMeter,
        /// <summary>
        /// AgentTracker takes 44.
        /// </summary>
        AgentTracker,
        /// <summary>
        /// FollowUp takes 45.
        /// </summary>
        FollowUp,
        /// <summary>
        /// Windows10VersionOverview takes 46.
        /// </summary>
        Windows10VersionOverview,
        /// <summary>
        /// CitrixPoolsOverview takes 47.
        /// </summary>
        CitrixPoolsOverview,
        /// <summary>
        /// VcenterOverview takes 48.
        /// </summary>
        VcenterOverview,
        /// <summary>
        /// AwsOverview takes 49.
        /// </summary>
        AwsOverview,
        /// <summary>
        /// AzureOverview takes 50.
        /// </summary>
        AzureOverview,
        /// <summary>
        /// ExchangeOverview takes 51.
        /// </summary>
        ExchangeOverview,
        /// <summary>
        /// ExchangeFullestMailboxes takes 52.
        /// </summary>
        ExchangeFullestMailboxes,
        /// <summary>
        /// ExchangeRecentActiveSync takes 53.
        /// </summary>
        ExchangeRecentActiveSync,
        /// <summary>
        /// ChromeOsOu takes 54.
        /// </summary>
        ChromeOsOu,
        /// <summary>
        /// SccmConverage takes 55. The name stays as spelled, and 56 to 58 are left unassigned.
        /// </summary>
        SccmConverage,
        /// <summary>
        /// Number is pinned at 59, skipping 56 to 58.
        /// </summary>
        Number = 59,
        /// <summary>
        /// NumberOfConnectedHubs takes 60. New members placed after it continue from 61.
        /// </summary>
        NumberOfConnectedHubs,        
    }

    /// <summary>
    /// Update Severity
    /// </summary>
    public enum UpdateSeverity
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown,
        /// <summary>
        /// Critical
        /// </summary>
        Critical,
        /// <summary>
        /// High
        /// </summary>
        High,
        /// <summary>
        /// Normal
        /// </summary>
        Normal,
        /// <summary>
        /// Low
        /// </summary>
        Low
    }

    /// <summary>
    /// The members have no explicit values, so their order sets the numbers from 0 to 3.
    /// </summary>
    public enum UpdateStatus
    {
        /// <summary>
        /// Undefined is 0, the value an uninitialised field of this type holds.
        /// </summary>
        Undefined,
        Running,
        Updating,
        Cleanup
    }

    /// <summary>
    /// System permission
    /// </summary>
    public enum SystemPermission
    {
        /// <summary>
        /// WebsiteAccess
        /// </summary>
        [Description("Website Access")]
        WebsiteAccess,
        /// <summary>
        /// AccessAssetManagement
        /// </summary>
        [Description("Access Asset Management")]
        AccessAssetManagement,
        /// <summary>
        /// AccessScanningTargets
        /// </summary>
        [Description("Access Scanning Targets")]
        AccessScanningTargets,
        /// <summary>
        /// AccessScanningCredentials
        /// </summary>
        [Description("Access Scanning Credentials")]
        AccessScanningCredentials,
        /// <summary>
        /// AccessDataSelection
        /// </summary>
        [Description("Access Data Selection")]
        AccessDataSelection,
        /// <summary>
        /// EditConfiguration
        /// </summary>
        [Description("Access Configuration")]
        EditConfiguration,
        /// <summary>
        /// ViewDBTables
        /// </summary>
        [Description("View Database Tables")]
        ViewDBTables,
        /// <summary>
        /// EditData
        /// </summary>
        [Description("Edit Asset Data")]
        EditData,
        /// <summary>
        /// BasicActions
        /// </summary>
        [Description("View And Use Basic Actions")]
        BasicActions,
        /// <summary>
        /// AdvancedActions
        /// </summary>
        [Description("View And Use Advanced Actions")]
        AdvancedActions,
        /// <summary>
        /// WakeOnLan
        /// </summary>
        [Description("Wake On Lan")]
        WakeOnLan,
        /// <summary>
        /// Rescan
        /// </summary>
        [Description("Rescan Computers")]
        Rescan,
        /// <summary>
        /// AddComments
        /// </summary>
        [Description("Add Asset Comments")]
        AddComments,
        /// <summary>
        /// AddDocs
        /// </summary>
        [Description("Add Asset Docs")]
        AddDocs,
        /// <summary>
        /// EditLicenseCompliance
        /// </summary>
        [Description("Edit License Compliance")]
        EditLicenseCompliance,
        /// <summary>
        /// EditReports
        /// </summary>
        [Description("Edit Reports")]
        EditReports,
        /// <summary>
        /// GlobalTabs
        /// </summary>
        [Description("Share Dashboard Tabs")]
        GlobalTabs,
        /// <summary>
        /// Deployment
        /// </summary>
        [Description("Access Deployment")]
        Deployment,
        /// <summary>
        /// ViewHelpdeskReports
        /// </summary>
        [Description("View Reports Containing Helpdesk Tables")]
        ViewHelpdeskReports = 43,
        /// <summary>
        /// ViewLicenseKeys
        /// </summary>
        [Description("View License Keys")]
        ViewLicenseKeys,
        /// <summary>
        /// AccessUptimeInformation
        /// </summary>
        [Description("Access Uptime Information")]
        AccessUptimeInformation = 47,
        /// <summary>
        /// ViewLicenseCompliance
        /// </summary>
        [Description("View License Compliance")]
        ViewLicenseCompliance = 53,
        /// <summary>
        /// EditLicenseKeySettings
        /// </summary>
        [Description("Edit License Key Settings")]
        EditLicenseKeySettings,
        /// <summary>
        /// AccessAllTickets
        /// </summary>
        [Description("Allow full access to all tickets regardless of team or type")]
        AccessAllTickets = 18,
        /// <summary>
        /// AssignToSelf
        /// </summary>
        [Description("Assign To Self When Creating Ticket")]
        AssignToSelf,
        /// <summary>
        /// AssignOtherAgents
        /// </summary>
        [Description("Assign Tickets To Other Agents / Unassign Other Agents")]
        AssignOtherAgents,
        /// <summary>
        /// EditClientNotes
        /// </summary>
        [Description("Edit User Notes")]
        EditClientNotes,
        /// <summary>
        /// EditOtherAgentsNotes
        /// </summary>
        [Description("Edit Other Agent's Notes")]
        EditOtherAgentsNotes,
        /// <summary>
        /// CreateInternalNotes
        /// </summary>
        [Description("Create Internal Notes")]
        CreateInternalNotes,
        /// <summary>
        /// CreatePublicNotes
        /// </summary>
        [Description("Create Public Notes")]
        CreatePublicNotes,
        /// <summary>
        /// AlterKnowledgebaseArticles
        /// </summary>
        [Description("Alter Knowledgebase Articles")]
        AlterKnowledgebaseArticles = 26,
        /// <summary>
        /// AccessCalendar
        /// </summary>
        [Description("Access Calendar")]
        AccessCalendar,
        /// <summary>
        /// AlterEvents
        /// </summary>
        [Description("Alter Calendar Events")]
        AlterEvents,
        /// <summary>
        /// PerformTicketActions
        /// </summary>
        [Description("Perform Ticket Actions")]
        PerformTicketActions,
        /// <summary>
        /// AlterStates
        /// </summary>
        [Description("Alter State")]
        AlterStates,
        /// <summary>
        /// AlterOtherAgentsStates
        /// </summary>
        [Description("Alter Other Agent's Ticket State")]
        AlterOtherAgentsStates,
        /// <summary>
        /// AlterPriority
        /// </summary>
        [Description("Alter Priority")]
        AlterPriority,
        /// <summary>
        /// AlterType
        /// </summary>
        [Description("Alter Type")]
        AlterType,
        /// <summary>
        /// AlterTeams
        /// </summary>
        [Description("Alter Teams")]
        AlterTeams,
        /// <summary>
        /// AlterSLA
        /// </summary>
        [Description("Alter SLA")]
        AlterSla,
        /// <summary>
        /// MergeTickets
        /// </summary>
        [Description("Merge Tickets")]
        MergeTickets,
        /// <summary>
        /// AlterClient
        /// </summary>
        [Description("Alter User")]
        AlterClient,
        /// <summary>
        /// AlterFollowUp
        /// </summary>
        [Description("Alter Follow Up")]
        AlterFollowUp,
        /// <summary>
        /// AlterSubscribers
        /// </summary>
        [Description("Alter Subscribers")]
        AlterSubscribers,
        /// <summary>
        /// DuplicateTicket
        /// </summary>
        [Description("Duplicate Ticket")]
        DuplicateTicket,
        /// <summary>
        /// SetSpam
        /// </summary>
        [Description("Ignore Tickets")]
        SetSpam,
        /// <summary>
        /// SetPersonal
        /// </summary>
        [Description("Set Personal")]
        SetPersonal,
        /// <summary>
        /// DeleteTickets
        /// </summary>
        [Description("Delete Tickets")]
        DeleteTickets = 45,
        /// <summary>
        /// EditTicketDescription
        /// </summary>
        [Description("Edit ticket description/subject")]
        EditTicketDescription,
        /// <summary>
        /// DeleteAttachments
        /// </summary>
        [Description("Delete attachments")]
        DeleteAttachments = 48,
        /// <summary>
        /// EditTemplates
        /// </summary>
        [Description("Edit templates")]
        EditTemplates,
        /// <summary>
        /// LsAgent configuration
        /// </summary>
        [Description("LsAgent Configuration")]
        EchoConfiguration = 55,
        /// <summary>
        /// View, copy or print BitLocker recovery keys
        /// </summary>
        [Description("Access BitLocker Recovery Keys")]
        AccessBitLockerInformation
    }

    /// <summary>
    /// Events trigger types
    /// </summary>
    public enum TriggerType
    {
        /// <summary>
        /// Full scan
        /// </summary>
        FullScan = 0,
        /// <summary>
        /// Partial scan
        /// </summary>
        PartialScan = 1,
        /// <summary>
        /// Event
        /// </summary>
        Event = 2
    }

    /// <summary>
    /// Token Type
    /// </summary>
    public enum TokenType
    {
        /// <summary>
        /// Asset recognition
        /// </summary>
        [Description("recognition")]
        Recognition = 1,

        /// <summary>
        /// Ls agent auto-update
        /// </summary>
        [Description("auto-update")]
        AutoUpdate = 2
    }
}
