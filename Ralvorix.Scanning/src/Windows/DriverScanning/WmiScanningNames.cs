namespace Ralvorix.Scanning.Windows.DriverScanning
{
    /// <summary>
    /// The namespace a driver query runs in, appended to @"\\" + the scan server's name.
    /// </summary>
    public static class WmiScanningType
    {
        public const string Query = @"\root\cimv2";
    }

    /// <summary>
    /// The WMI classes the driver scan reads.
    /// </summary>
    public static class WmiScanningNames
    {
        public const string OS_DRIVER = "Win32_SystemDriver";
        public const string OS_PNP_ENTITY = "Win32_PnPEntity";
        public const string OS_PRINTER_DRIVER = "Win32_PrinterDriver";
        public const string OS_DRIVER_FOR_DEVICE = "Win32_DriverForDevice";
        public const string OS_PNP_SIGNED_DRIVER = "Win32_PnPSignedDriver";
    }

    /// <summary>
    /// Names of the driver values kept in a device's driver registry key.
    /// </summary>
    public static class WmiRegistryNames
    {
        public const string RegAdminName = "ProviderName";
        public const string RegDriverDescProp = "DriverDesc";
        public const string RegDriverFileProp = "InfPath";
        public const string RegDriverVersion = "DriverVersion";
    }
}
