/*
 * Names the SMBIOS structure types by their numeric code, so a type number read from DMI data can
 * be cast straight to a member. The values run without gaps from 0 for BIOS to 42. Any other
 * number still casts, but it gives an unnamed enum value rather than an error.
 */
namespace Ralvorix.Scanning.Linux.Enums
{
    /// <summary>
    /// https://docs.microsoft.com/en-us/windows/win32/cimwin32prov/win32-systemenclosure
    /// https://www.dmtf.org/standards/smbios
    /// </summary>
    public enum DmiType
    {
        /// <summary>
        /// Meaning comes from the explicit numbers, not from the order of the members. Renumbering
        /// a member changes which type code it names.
        /// </summary>
        BIOS = 0,
        System = 1,
        Baseboard = 2,
        Chassis = 3,
        Processor = 4,
        MemoryController = 5,
        MemoryModule = 6,
        Cache = 7,
        PortConnector = 8,
        SystemSlots = 9,
        OnBoardDevices = 10,
        OEMStrings = 11,
        SystemConfigurationOptions = 12,
        BIOSLanguage = 13,
        GroupAssociations = 14,
        SystemEventLog = 15,
        PhysicalMemoryArray = 16,
        MemoryDevice = 17,
        X86bitMemoryError = 18,
        MemoryArrayMappedAddress = 19,
        MemoryDeviceMappedAddress = 20,
        BuiltinPointingDevice = 21,
        PortableBattery = 22,
        SystemReset = 23,
        HardwareSecurity = 24,
        SystemPowerControls = 25,
        VoltageProbe = 26,
        CoolingDevice = 27,
        TemperatureProbe = 28,
        ElectricalCurrentProbe = 29,
        OutofbandRemoteAccess = 30,
        BootIntegrityServices = 31,
        SystemBoot = 32,
        X64bitMemoryError = 33,
        ManagementDevice = 34,
        ManagementDeviceComponent = 35,
        ManagementDeviceThresholdData = 36,
        MemoryChannel = 37,
        IPMIDevice = 38,
        PowerSupply = 39,
        AdditionalInformation = 40,
        OnboardDevicesExtendedInformation = 41,
        ManagementControllerHostInterface = 42, // type 42 is 0x2A
    }
}
