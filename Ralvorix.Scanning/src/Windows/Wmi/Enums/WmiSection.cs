/*
 * Names the WMI scan sections, from processes and memory through drivers and certificates, with
 * UNKNOWN as a catch-all.
 */
namespace Ralvorix.Scanning.Windows.Wmi.Enums
{
    public enum WmiSection
    {
        /// <summary>
        /// UNKNOWN is declared first and so has the value 0, which makes it the default for an
        /// uninitialized WmiSection field.
        /// </summary>
        UNKNOWN,
        PROCESS,
        MEMORY,
        MEMORYARRAY,
        SYSTEMENCLOSURE,
        SERVICES,
        DESKTOPMON,
        DESKTOP,
        BASEBOARD,
        BATTERY,
        CDROM,
        COMPSYSPROD,
        BIOS,
        BOOTCONFIG,
        BUS,
        NETWORK,
        NETWORKADAPTER,
        COMPSYSTEM,
        GROUPS,
        OS,
        USERS,
        FLOPPY,
        SHARES,
        AUTORUN,
        HARDDISK,
        VOLUME,
        PRINTERS,
        VIDEOCONTROLLER,
        USBCONTROLLER,
        TAPE,
        SOUND,
        SERIALPORT,
        SCSI,
        QUICKFIX,
        POTSMODEM,
        PROCESSOR,
        PORTCONNECTOR,
        PORTABLEBATTERY,
        POINTING,
        PCMCIA,
        PARALLELPORT,
        PAGEFILE,
        OSRECOVERY,
        ONBOARDDEVICE,
        NETWORKCLIENT,
        KEYBOARD,
        INFRARED,
        IDECONTROLLER,
        DISPLAYCONTRCONF,
        DISPLAYCONF,
        DISKPARTITION,
        MSSYSTEMINFORMATION,
        ANTIVIRUS,
        TPM,
        ENCRYPTABLEVOLUME,
        WINSAT,
        HYPERV,
        HYPERVETHERNET,
        HYPERVMEMORY,
        UPTIME,
        FEATURES,
        EVENTLOG,
        SYSTEMDRIVER,
        PNPSIGNEDDRIVER,
        PRINTERDRIVER,
        PRINTERDRIVERDEVICE,
        SYSTEMDRIVERPNPENTITY,
        /// <summary>
        /// No member has an explicit value, so each number follows its position; adding a member
        /// anywhere but the end shifts every value after it.
        /// </summary>
        WINDOWSCERTIFICATES
    }
}
