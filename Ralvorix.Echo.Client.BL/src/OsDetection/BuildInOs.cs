namespace Ralvorix.Echo.Client.BL.OsDetection
{
    /// <summary>
    /// Fixed OS version information. Don't edit plz !
    /// </summary>
    public class BuildInOs
    {
        /// <summary>
        /// Unknown/Empty
        /// </summary>
        public static WindowsOperatingSytstemVersion Unknown = new WindowsOperatingSytstemVersion(new System.Version(0, 0), "Unknown", Server.Domain.Enum.WindowsOsType.Unknown);

        /// <summary>
        /// Windows 95
        /// </summary>
        public static WindowsOperatingSytstemVersion Win95 = new WindowsOperatingSytstemVersion(new System.Version(4, 0), "Win95", Server.Domain.Enum.WindowsOsType.Workstation);

        /// <summary>
        /// Nt4
        /// </summary>
        public static WindowsOperatingSytstemVersion Nt4 = new WindowsOperatingSytstemVersion(new System.Version(4, 0), "Nt4", Server.Domain.Enum.WindowsOsType.Server);

        /// <summary>
        /// Windows 98
        /// </summary>
        public static WindowsOperatingSytstemVersion Win98 = new WindowsOperatingSytstemVersion(new System.Version(4, 10), "Win98", Server.Domain.Enum.WindowsOsType.Workstation);

        /// <summary>
        /// Windows Me
        /// </summary>
        public static WindowsOperatingSytstemVersion WinMe = new WindowsOperatingSytstemVersion(new System.Version(4, 90), "WinMe", Server.Domain.Enum.WindowsOsType.Workstation);

        /// <summary>
        /// Windows 2000
        /// </summary>
        public static WindowsOperatingSytstemVersion Win2000 = new WindowsOperatingSytstemVersion(new System.Version(5, 0), "Win2000", Server.Domain.Enum.WindowsOsType.Workstation);

        /// <summary>
        /// Windows XP
        /// </summary>
        public static WindowsOperatingSytstemVersion WinXp = new WindowsOperatingSytstemVersion(new System.Version(5, 1), "WinXp", Server.Domain.Enum.WindowsOsType.Workstation);

        /// <summary>
        /// Windows 2003
        /// </summary>
        public static WindowsOperatingSytstemVersion Win2003 = new WindowsOperatingSytstemVersion(new System.Version(5, 2), "Win2003", Server.Domain.Enum.WindowsOsType.Server);

        /// <summary>
        /// Windows Vista
        /// </summary>
        public static WindowsOperatingSytstemVersion Vista = new WindowsOperatingSytstemVersion(new System.Version(6, 0), "Vista", Server.Domain.Enum.WindowsOsType.Workstation);

        /// <summary>
        /// Windows 2008
        /// </summary>
        public static WindowsOperatingSytstemVersion Win2008 = new WindowsOperatingSytstemVersion(new System.Version(6, 0), "Win2008", Server.Domain.Enum.WindowsOsType.Server);

        /// <summary>
        /// Windows 7
        /// </summary>
        public static WindowsOperatingSytstemVersion Win7 = new WindowsOperatingSytstemVersion(new System.Version(6, 1), "Win7", Server.Domain.Enum.WindowsOsType.Workstation);

        /// <summary>
        /// Windows 2008R2
        /// </summary>
        public static WindowsOperatingSytstemVersion Win2008R2 = new WindowsOperatingSytstemVersion(new System.Version(6, 1), "Win2008R2", Server.Domain.Enum.WindowsOsType.Server);

        /// <summary>
        /// Windows 8
        /// </summary>
        public static WindowsOperatingSytstemVersion Win8 = new WindowsOperatingSytstemVersion(new System.Version(6, 2), "Win8", Server.Domain.Enum.WindowsOsType.Workstation);

        /// <summary>
        /// Windows 2012
        /// </summary>
        public static WindowsOperatingSytstemVersion Win2012 = new WindowsOperatingSytstemVersion(new System.Version(6, 2), "Win2012", Server.Domain.Enum.WindowsOsType.Server);

        /// <summary>
        /// Windows 8.1
        /// </summary>
        public static WindowsOperatingSytstemVersion Win81 = new WindowsOperatingSytstemVersion(new System.Version(6, 3), "Win81", Server.Domain.Enum.WindowsOsType.Workstation);

        /// <summary>
        /// Windows 2012R2
        /// </summary>
        public static WindowsOperatingSytstemVersion Win2012R2 = new WindowsOperatingSytstemVersion(new System.Version(6, 3), "Win2012R2", Server.Domain.Enum.WindowsOsType.Server);

        /// <summary>
        /// Windows 10
        /// </summary>
        public static WindowsOperatingSytstemVersion Win10 = new WindowsOperatingSytstemVersion(new System.Version(10, 0), "Win10", Server.Domain.Enum.WindowsOsType.Workstation);

        /// <summary>
        /// Windows 2016
        /// </summary>
        public static WindowsOperatingSytstemVersion Win2016 = new WindowsOperatingSytstemVersion(new System.Version(10, 0), "Win2016", Server.Domain.Enum.WindowsOsType.Server);

        /// <summary>
        /// Linux
        /// </summary>
        public static OperatingSystemVersion Linux = new OperatingSystemVersion(new System.Version(0, 0), "Linux", Server.Domain.Enum.OperatingSystemFamily.Linux);

        /// <summary>
        /// Mac Os 10
        /// </summary>
        public static OperatingSystemVersion MacOs10 = new OperatingSystemVersion(new System.Version(10, 0), "MacOs10", Server.Domain.Enum.OperatingSystemFamily.Mac);

        /// <summary>
        /// Mac Os 11
        /// </summary>
        public static OperatingSystemVersion MacOs11 = new OperatingSystemVersion(new System.Version(11, 0), "MacOs11", Server.Domain.Enum.OperatingSystemFamily.Mac);

        /// <summary>
        /// Windows Os detected ( too newly version )
        /// </summary>
        public static WindowsOperatingSytstemVersion WinFuture = new WindowsOperatingSytstemVersion(new System.Version(1000, 0), "WinFuture", Server.Domain.Enum.WindowsOsType.Workstation);

        /// <summary>
        /// Mac Os detected ( too newly version )
        /// </summary>
        public static OperatingSystemVersion MacOsFuture = new OperatingSystemVersion(new System.Version(1000, 0), "MacOsFuture", Server.Domain.Enum.OperatingSystemFamily.Mac);
    }
}
