namespace Ralvorix.Service.Domain.Linux.Enums
{
    /// <summary>
    /// Member order must match the SMBIOS type numbers because values are implicit, starting at 0.
    /// Inserting or reordering a member shifts every later value.
    /// </summary>
    public enum DmiType
    {
        // see: https://www.dmtf.org/sites/default/files/standards/documents/DSP0134_3.3.0.pdf, pages 19 - 22
        Bios,                                // Type 0 - BIOS Information
        /// <summary>
        /// Value 1.
        /// </summary>
        System,                              // Type 1 - System Information
        Baseboard,                           // Type 2 - Baseboard Information
        CHASSIS,                             // Type 3 - Chassis Information
        ProcessorInformation,                // Type 4 - Processor Information
        MemoryController,                    // Type 5 - Memory Controller Information
        MemoryModule,                        // Type 6 - Memory Module Information
        Cache,                               // Type 7 - Cache Information
        PortConnector,                       // Type 8 - Port Connector Information
        SystemSlots,                         // Type 9 - System Slots
        OnBoardDevices,                      // Type 10 - On Board Devices Information
        OEMStrings,                          // Type 11 - OEM Strings
        SystemConfigurationOptions,          // Type 12 - System Configuration Options
        BIOSLanguage,                        // Type 13 - BIOS Language Information
        GroupAssociations,                   // Type 14 - Group Associations
        SystemEventLog,                      // Type 15 - System Event Log
        PhysicalMemoryArray,                 // Type 16 - Physical Memory Array
        MemoryDevice,                        // Type 17 - Memory Device
        /// <summary>
        /// The name says X86 but the value 18 is the 32-bit memory error type.
        /// </summary>
        X86bitMemoryError,                   // Type 18 - 32 - bit Memory Error Information
        MemoryArrayMappedAddress,            // Type 19 - Memory Array Mapped Address
        MemoryDeviceMappedAddress,           // Type 20 - Memory Device Mapped Address
        BuiltinPointingDevice,               // Type 21 - Built - in Pointing Device
        PortableBattery,                     // Type 22 - Portable Battery
        SystemReset,                         // Type 23 - System Reset
        HardwareSecurity,                    // Type 24 - Hardware Security
        SystemPowerControls,                 // Type 25 - System Power Controls
        VoltageProbe,                        // Type 26 - Voltage Probe
        CoolingDevice,                       // Type 27 - Cooling Device
        TemperatureProbe,                    // Type 28 - Temperature Probe
        ElectricalCurrentProbe,              // Type 29 - Electrical Current Probe
        OutofbandRemoteAccess,               // Type 30 - Out - of - band Remote Access
        BootIntegrityServices,               // Type 31 - Boot Integrity Services(BIS) Entry Point
        SystemBoot,                          // Type 32 - System Boot Information
        X64bitMemoryError,                   // Type 33 - 64 - bit Memory Error Information
        ManagementDevice,                    // Type 34 - Management Device
        ManagementDeviceComponent,           // Type 35 - Management Device Component
        ManagementDeviceThresholdData,       // Type 36 - Management Device Threshold Data
        MemoryChannel,                       // Type 37 - Memory Channel
        IPMIDevice,                          // Type 38 - IPMI Device
        PowerSupply,                         // Type 39 - Power Supply
        /// <summary>
        /// Value 40; the last three members have no name text in their comments.
        /// </summary>
        AdditionalInformation,               // Type 40
        OnboardDevicesExtendedInformation,   // Type 41
        ManagementControllerHostInterface,   // Type 42
    }
}
