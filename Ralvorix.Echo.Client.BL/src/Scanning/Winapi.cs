/*
 * Declares Win32 networking and registry entry points along with their structs, enums and status
 * codes, and wraps two of them. IsInDomain and GetCurrentNetBiosDomainAPI query netapi32 about the
 * local computer, read the result, and free the API-allocated buffer with NetApiBufferFree. Struct
 * layouts and enum values mirror the native definitions, so changing field order or values breaks
 * marshalling.
 */
using System;
using System.DirectoryServices;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Ralvorix.Echo.Client.BL.Scanning
{
    public static class Winapi
    {
        /// <summary>
        /// Values 0 to 3, in this order, match the native join status returned through
        /// NetGetJoinInformation's out parameter.
        /// </summary>
        public enum NetJoinStatus
        {
            NetSetupUnknownStatus,
            NetSetupUnjoined,
            NetSetupWorkgroupName,
            NetSetupDomainName
        }

        /// <summary>
        /// Values found in the Platform_ID field of SERVER_INFO_101.
        /// </summary>
        public enum PLATFORM_ID
        {
            PLATFORM_ID_DOS = 300,
            PLATFORM_ID_OS2 = 400,
            PLATFORM_ID_NT = 500,
            PLATFORM_ID_OSF = 600,
            PLATFORM_ID_VMS = 700,
        }

        /// <summary>
        /// Bit flags combined with OR to select server types in NetServerEnum and to read the Type
        /// field of SERVER_INFO_101. SV_TYPE_SERVER_UNIX is an alias of the Xenix flag, and
        /// SV_TYPE_ALL sets every bit.
        /// </summary>
        public enum SV_101_TYPES : uint
        {
            SV_TYPE_WORKSTATION = 0x00000001,
            SV_TYPE_SERVER = 0x00000002,
            SV_TYPE_SQLSERVER = 0x00000004,
            SV_TYPE_DOMAIN_CTRL = 0x00000008,
            SV_TYPE_DOMAIN_BAKCTRL = 0x00000010,
            SV_TYPE_TIME_SOURCE = 0x00000020,
            SV_TYPE_AFP = 0x00000040,
            SV_TYPE_NOVELL = 0x00000080,
            SV_TYPE_DOMAIN_MEMBER = 0x00000100,
            SV_TYPE_PRINTQ_SERVER = 0x00000200,
            SV_TYPE_DIALIN_SERVER = 0x00000400,
            SV_TYPE_XENIX_SERVER = 0x00000800,
            SV_TYPE_SERVER_UNIX = SV_TYPE_XENIX_SERVER,
            SV_TYPE_NT = 0x00001000,
            SV_TYPE_WFW = 0x00002000,
            SV_TYPE_SERVER_MFPN = 0x00004000,
            SV_TYPE_SERVER_NT = 0x00008000,
            SV_TYPE_POTENTIAL_BROWSER = 0x00010000,
            SV_TYPE_BACKUP_BROWSER = 0x00020000,
            SV_TYPE_MASTER_BROWSER = 0x00040000,
            SV_TYPE_DOMAIN_MASTER = 0x00080000,
            SV_TYPE_SERVER_OSF = 0x00100000,
            SV_TYPE_SERVER_VMS = 0x00200000,
            SV_TYPE_WINDOWS = 0x00400000,
            SV_TYPE_DFS = 0x00800000, /* Root of a DFS tree */
            SV_TYPE_CLUSTER_NT = 0x01000000, /* NT Cluster */
            SV_TYPE_TERMINALSERVER = 0x02000000, /* Terminal Server(Hydra) */
            SV_TYPE_CLUSTER_VS_NT = 0x04000000, /* NT Cluster Virtual Server Name */
            SV_TYPE_DCE = 0x10000000, /* IBM DSS (Directory and Security Services) or equivalent */
            SV_TYPE_ALTERNATE_XPORT = 0x20000000, /* return list for alternate transport */
            SV_TYPE_LOCAL_LIST_ONLY = 0x40000000, /* Return local list only */
            SV_TYPE_DOMAIN_ENUM = 0x80000000,
            SV_TYPE_ALL = 0xFFFFFFFF /* handy for NetServerEnum2 */
        }

        public const uint ERROR_SUCCESS = 0;
        /// <summary>
        /// Status returned by enumeration APIs such as NetServerEnum when the buffer holds only
        /// some of the entries.
        /// </summary>
        public const uint ERROR_MORE_DATA = 234;
        public const int ErrorSuccess = 0;
        public static int ERROR_ACCESS_DENIED = 5;

        public static byte[] NameRequest = new byte[]
        {
            0x80, 0x94, 0x00, 0x00,
            0x00, 0x01, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00,
            0x20, 0x43, 0x4B, 0x41, 0x41, 0x41,
            0x41, 0x41, 0x41, 0x41, 0x41, 0x41,
            0x41, 0x41, 0x41, 0x41, 0x41, 0x41,
            0x41, 0x41, 0x41, 0x41, 0x41, 0x41,
            0x41, 0x41, 0x41, 0x41, 0x41, 0x41,
            0x41, 0x41, 0x41, 0x00,
            0x00, 0x21, 0x00, 0x01, // NBSTAT query
        };

        /// <summary>
        /// Level-101 entry in NetServerEnum's buffer. PtrToStructure copies its string pointers
        /// into managed strings, so the copied entry stays usable after the buffer is freed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SERVER_INFO_101
        {
            [MarshalAs(UnmanagedType.U4)]
            public int Platform_ID;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string Name;

            [MarshalAs(UnmanagedType.U4)] 
            public int Version_Major;

            [MarshalAs(UnmanagedType.U4)] 
            public int Version_Minor;

            [MarshalAs(UnmanagedType.U4)] 
            public int Type;

            [MarshalAs(UnmanagedType.LPWStr)] 
            public string Comment;
        }

        /// <summary>
        /// A null servername means the local computer. On success, bufptr points to entriesread
        /// consecutive structs of the requested level, which must be released with
        /// NetApiBufferFree.
        /// </summary>
        [DllImport("Netapi32.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern int NetServerEnum(
            [MarshalAs(UnmanagedType.LPWStr)] string servername,
            int level,
            out IntPtr bufptr,
            int prefmaxlen,
            [In] [Out] ref int entriesread,
            [In] [Out] ref int totalentries,
            SV_101_TYPES servertype,
            [MarshalAs(UnmanagedType.LPWStr)] string domain,
            IntPtr resumehandle
        );
        /// <summary>
        /// Resolves the MAC address for destIp, an IPv4 address given as a uint in network byte
        /// order. phyAddrLen holds the size of pMacAddr on entry and the number of bytes written on
        /// return, and the call returns 0 on success.
        /// </summary>
        [DllImport("iphlpapi.dll", ExactSpelling = true)]
        public static extern int SendARP(uint destIp, uint srcIp, byte[] pMacAddr, ref uint phyAddrLen);

        /// <summary>
        /// Level-100 workstation data. C# structs default to sequential layout, so fields are read
        /// in declaration order. langroup holds the domain or workgroup name.
        /// </summary>
        public struct WKSTA_INFO_100
        {
            [MarshalAs(UnmanagedType.U4)] public uint id;

            [MarshalAs(UnmanagedType.LPWStr)] public string computername;

            [MarshalAs(UnmanagedType.LPWStr)] public string langroup;

            [MarshalAs(UnmanagedType.U4)] public uint ver_major;

            [MarshalAs(UnmanagedType.U4)] public uint ver_minor;
        }

        /// <summary>
        /// Level 100 fills bufptr with a WKSTA_INFO_100 that must be freed with NetApiBufferFree.
        /// </summary>
        [DllImport("netapi32.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
        public static extern int NetWkstaGetInfo(string servername, int level, ref IntPtr bufptr);

        [DllImport("netapi32.dll", ExactSpelling = true)]
        public static extern int NetApiBufferFree(IntPtr buffer);

        /// <summary>
        /// With CharSet.Auto and ExactSpelling false, the runtime binds to the Unicode
        /// RegOpenKeyExW on current Windows. Returns a Win32 error code, 0 on success.
        /// </summary>
        [DllImport("advapi32.dll", ExactSpelling = false, SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "RegOpenKeyEx")]
        public static extern int RegOpenKeyEx(IntPtr hKey, string lpSubKey, uint ulOptions,
            [In] int samDesired, out int phkResult);

        /// <summary>
        /// domain receives an API-allocated string that must be freed with NetApiBufferFree; a null
        /// server asks about the local computer.
        /// </summary>
        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int NetGetJoinInformation(string server, out IntPtr domain, out NetJoinStatus status);

        /// <summary>
        /// True only when the call succeeds and the computer is joined to a domain. A workgroup,
        /// unjoined or unknown status, or a failed call, gives false.
        /// </summary>
        public static bool IsInDomain()
        {
            NetJoinStatus status = NetJoinStatus.NetSetupUnknownStatus;
            IntPtr pDomain = IntPtr.Zero;
            int result = NetGetJoinInformation(null, out pDomain, out status);
            // Freed before the status check because only status is used, not the domain name.
            if (pDomain != IntPtr.Zero)NetApiBufferFree(pDomain);
            if (result == ERROR_SUCCESS)
            {
                if (status == NetJoinStatus.NetSetupDomainName)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// Returns the local workstation's langroup, which is the domain name when joined and
        /// otherwise the workgroup name. Returns an empty string when the call fails or throws.
        /// </summary>
        public static string GetCurrentNetBiosDomainAPI()
        {
            string CurrentDomain;
            string sDomain = "";
            IntPtr ptrWkstaInfo = IntPtr.Zero;
            CurrentDomain = "";

            try
            {
                int obRes = NetWkstaGetInfo(null, 100, ref ptrWkstaInfo);
                if (obRes == ERROR_SUCCESS)
                {
                    WKSTA_INFO_100 WkstaInfo =
                        (WKSTA_INFO_100)Marshal.PtrToStructure(ptrWkstaInfo, typeof(WKSTA_INFO_100));
                    sDomain = WkstaInfo.langroup;
                    CurrentDomain = sDomain;
                }
            }
            catch
            {
                CurrentDomain = "";
            }
            finally
            {
                // Runs on both success and failure, so the API buffer is never left allocated.
                if (ptrWkstaInfo != IntPtr.Zero) NetApiBufferFree(ptrWkstaInfo);
            }

            ptrWkstaInfo = IntPtr.Zero;

            return CurrentDomain;
        }
    }
}
