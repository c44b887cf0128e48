// Stand-in for WMI (System.Management): options, paths, queries, errors and DMTF dates as the
// parts call them. No WMI service runs under Mono; see StandInMachine.cs.
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Security;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Management
{
    public enum ImpersonationLevel { Default, Anonymous, Identify, Impersonate, Delegate }

    public enum AuthenticationLevel { Default, None, Connect, Call, Packet, PacketIntegrity, PacketPrivacy, Unchanged = -1 }

    public enum ManagementStatus
    {
        NoError = 0,
        Failed = unchecked((int)0x80041001),
        NotFound = unchecked((int)0x80041002),
        AccessDenied = unchecked((int)0x80041003),
        InvalidParameter = unchecked((int)0x80041008),
        NotSupported = unchecked((int)0x8004100C),
        InvalidNamespace = unchecked((int)0x8004100E),
        InvalidClass = unchecked((int)0x80041010),
        InvalidQuery = unchecked((int)0x80041017),
        InvalidMethod = unchecked((int)0x8004102E),
    }

    public class ManagementException : SystemException
    {
        public ManagementException(ManagementStatus errorCode)
            : base(Describe(errorCode))
        {
            ErrorCode = errorCode;
        }

        public ManagementStatus ErrorCode { get; }

        /// <summary>WMI's extended status object; the stand-in has none.</summary>
        public ManagementBaseObject ErrorInformation => null;

        // WMI's own texts end in a space ("Invalid namespace "); callers match on them.
        static string Describe(ManagementStatus status)
        {
            switch (status)
            {
                case ManagementStatus.NotFound: return "Not found ";
                case ManagementStatus.InvalidNamespace: return "Invalid namespace ";
                case ManagementStatus.InvalidClass: return "Invalid class ";
                case ManagementStatus.InvalidQuery: return "Invalid query ";
                case ManagementStatus.InvalidMethod: return "Invalid method ";
                case ManagementStatus.NotSupported: return "Not supported ";
                // AccessDenied and InvalidParameter also get this text here, while
                // System.Management gives "Access denied " and "Invalid parameter " for them.
                default: return "Generic failure ";
            }
        }
    }

    public class ManagementNamedValueCollection
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public void Add(string name, object value) => values[name] = value;

        public object this[string name] => values[name];
    }

    public abstract class ManagementOptions
    {
        public ManagementNamedValueCollection Context { get; set; } = new ManagementNamedValueCollection();

        public TimeSpan Timeout { get; set; } = TimeSpan.MaxValue;
    }

    public class ConnectionOptions : ManagementOptions
    {
        /// <summary>
        /// Connect reads none of these options; it looks only at the path. A user name and password
        /// for this machine are accepted here, while WMI refuses credentials on a local connection.
        /// </summary>
        public string Username { get; set; }
        public string Password { get; set; }
        public SecureString SecurePassword { get; set; }
        public string Authority { get; set; }
        public string Locale { get; set; }
        public ImpersonationLevel Impersonation { get; set; } = ImpersonationLevel.Impersonate;
        public AuthenticationLevel Authentication { get; set; } = AuthenticationLevel.Unchanged;
        public bool EnablePrivileges { get; set; }
    }

    public class EnumerationOptions : ManagementOptions
    {
        public bool ReturnImmediately { get; set; } = true;
        public bool Rewindable { get; set; } = true;
        public int BlockSize { get; set; } = 1;
    }

    public class InvokeMethodOptions : ManagementOptions
    {
        public InvokeMethodOptions()
        {
        }

        public InvokeMethodOptions(ManagementNamedValueCollection context, TimeSpan timeout)
        {
            if (context != null) Context = context;
            Timeout = timeout;
        }
    }

    public class ObjectGetOptions : ManagementOptions
    {
    }

    /// <summary>
    /// A WMI path: [\\server\]namespace[:class], or a bare class name.
    /// </summary>
    public class ManagementPath
    {
        public ManagementPath()
        {
        }

        public ManagementPath(string path)
        {
            Path = path;
        }

        public string Path { get; set; } = "";

        // WMI takes / for \ as well.
        string Normalized => Path.Replace('/', '\\');

        public string Server
        {
            get
            {
                var path = Normalized;
                if (!path.StartsWith(@"\\")) return ".";
                var end = path.IndexOf('\\', 2);
                return end < 0 ? path.Substring(2) : path.Substring(2, end - 2);
            }
        }

        public string NamespacePath
        {
            get
            {
                var path = Normalized;
                if (path.StartsWith(@"\\"))
                {
                    var end = path.IndexOf('\\', 2);
                    path = end < 0 ? "" : path.Substring(end + 1);
                }
                var colon = path.IndexOf(':');
                if (colon >= 0) return path.Substring(0, colon);
                return path.Contains("\\") ? path : "";
            }
        }

        public string ClassName
        {
            get
            {
                var path = Normalized;
                var colon = path.IndexOf(':');
                var name = colon >= 0 ? path.Substring(colon + 1) : path.Contains("\\") ? "" : path;
                var dot = name.IndexOf('.');
                return dot >= 0 ? name.Substring(0, dot) : name;
            }
        }

        public override string ToString() => Path;
    }

    public class ObjectQuery
    {
        public ObjectQuery()
        {
        }

        public ObjectQuery(string query)
        {
            QueryString = query;
        }

        public string QueryString { get; set; }

        public override string ToString() => QueryString;
    }

    /// <summary>
    /// DMTF dates: yyyyMMddHHmmss.ffffff followed by the offset from UTC in minutes (+060);
    /// an asterisk marks a field that is not given.
    /// </summary>
    public static class ManagementDateTimeConverter
    {
        public static DateTime ToDateTime(string dmtfDate)
        {
            if (dmtfDate == null || dmtfDate.Length != 25 || dmtfDate[14] != '.')
                throw new ArgumentOutOfRangeException(nameof(dmtfDate));
            int Field(int start, int length, int unset)
            {
                var text = dmtfDate.Substring(start, length);
                return text.Contains("*") ? unset : int.Parse(text, CultureInfo.InvariantCulture);
            }
            var date = new DateTime(Field(0, 4, 1), Field(4, 2, 1), Field(6, 2, 1), Field(8, 2, 0), Field(10, 2, 0),
                Field(12, 2, 0), DateTimeKind.Unspecified).AddTicks(Field(15, 6, 0) * 10L);
            if (dmtfDate.Substring(22).Contains("*")) return date;
            var offset = Field(22, 3, 0) * (dmtfDate[21] == '-' ? -1 : 1);
            return DateTime.SpecifyKind(date.AddMinutes(-offset), DateTimeKind.Utc).ToLocalTime();
        }

        public static string ToDmtfDateTime(DateTime date)
        {
            var offset = date.Kind == DateTimeKind.Utc ? TimeSpan.Zero : TimeZoneInfo.Local.GetUtcOffset(date);
            var minutes = (int)offset.TotalMinutes;
            return date.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + "." +
                   (date.Ticks % TimeSpan.TicksPerSecond / 10).ToString("D6", CultureInfo.InvariantCulture) +
                   (minutes < 0 ? "-" : "+") + Math.Abs(minutes).ToString("D3", CultureInfo.InvariantCulture);
        }
    }
}
