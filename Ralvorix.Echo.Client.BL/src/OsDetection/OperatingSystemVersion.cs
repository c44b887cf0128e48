using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Client.BL.OsDetection
{
    /// <summary>
    /// Simple storage object for the operating system details
    /// </summary>
    public class OperatingSystemVersion
    {
        /// <summary>
        /// Version of the order.
        /// </summary>
        /// <value>
        /// The order.
        /// </value>
        public System.Version Order { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the verion information returned by the operating system
        /// </summary>
        public string VerionInfo { get; set; }

        /// <summary>
        /// Gets or sets the specific operatign system
        /// </summary>
        public OperatingSystemFamily Os { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OperatingSystemVersion" /> class.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <param name="version">The version.</param>
        /// <param name="os">The os.</param>
        public OperatingSystemVersion(System.Version order, string version, OperatingSystemFamily os)
        {
            // Order is a comparable version, not a unique key. Vista and Win2008 both use 6.0, so
            // entries must be told apart by Version or WindowsOsType. VerionInfo is not set here
            // and stays null until assigned.
            Order = order;
            Version = version;
            Os = os;
        }
    }

    /// <summary>
    /// Chained <see cref="OperatingSystemVersion" /> with the importance of the OS type
    /// </summary>
    public class WindowsOperatingSytstemVersion : OperatingSystemVersion
    {
        /// <summary>
        /// Gets or sets the type of the win32 Os.
        /// </summary>
        /// <value>
        /// The type of the win32 os.
        /// </value>
        public WindowsOsType WindowsOsType { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OperatingSystemVersion" /> class.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <param name="version">The version.</param>
        /// <param name="osType">The type of the win32 Os.</param>
        public WindowsOperatingSytstemVersion(System.Version order, string version, WindowsOsType osType) : base(order, version, OperatingSystemFamily.Windows)
        {
            // The base constructor always sets Os to Windows, so only the Windows OS type varies
            // between instances.
            this.WindowsOsType = osType;
        }
    }
}
