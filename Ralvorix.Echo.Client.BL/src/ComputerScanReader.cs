/*
 * Builds a WindowsScan from Environment values first, then overwrites and adds fields with
 * single-row WMI queries on root\cimv2: operating system, computer system, BIOS, product and the
 * first IP-enabled network adapter. The queries share one try block, so an exception at any step
 * is logged, the later queries are skipped, and the partly filled scan is still returned.
 */
using System;
using System.Linq;
using System.Management;
using System.Security.Principal;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Service.Logging;

namespace Ralvorix.Echo.Client.BL
{
    /// <summary>
    /// Reads the basic facts of the local Windows computer (operating system, domain, logged on
    /// user, hardware ids, network) that the inventory scan and its XML header use.
    /// </summary>
    public class ComputerScanReader
    {
        /// <summary>
        /// The machine, user and domain names from Environment stay in the scan when WMI gives no
        /// logged-on user.
        /// </summary>
        public IComputerScan ScanComputer()
        {
            var scan = new WindowsScan
            {
                Computername = Environment.MachineName,
                Username = Environment.UserName,
                Userdomain = Environment.UserDomainName
            };

            // For example, Windows 8.1 reports 6.3, which sets IsVistaOrHigher, IsWin7OrHigher and
            // IsWin8_1OrHigher but not IsWin10OrHigher.
            var version = Environment.OSVersion.Version;
            scan.IsWin2000 = version.Major == 5 && version.Minor == 0;
            scan.IsVistaOrHigher = version.Major >= 6;
            scan.IsWin7OrHigher = version >= new Version(6, 1);
            scan.IsWin8_1OrHigher = version >= new Version(6, 3);
            scan.IsWin10OrHigher = version.Major >= 10;
            // True only for a 32-bit process on a 64-bit system.
            scan.IsWOW64 = Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess;

            try
            {
                var os = First("select Caption,Version,BuildNumber,ServicePackMajorVersion,ProductType,CurrentTimeZone,LastBootUpTime,OtherTypeDescription from Win32_OperatingSystem");
                if (os != null)
                {
                    scan.WindowsDescription = os["Caption"]?.ToString().Trim();
                    scan.Windowsversion = scan.WindowsDescription;
                    scan.OSVersion = os["Version"]?.ToString();
                    scan.OScode = scan.OSVersion;
                    scan.OSBuildnumber = os["BuildNumber"]?.ToString();
                    scan.WindowsOtherTypeDescription = os["OtherTypeDescription"]?.ToString();
                    // A missing value becomes 0.
                    scan.WindowsServicepack = Convert.ToInt32(os["ServicePackMajorVersion"] ?? 0);
                    scan.WindowsProducttype = Convert.ToInt32(os["ProductType"] ?? 0);
                    scan.bias = os["CurrentTimeZone"]?.ToString();
                    var lastBoot = os["LastBootUpTime"]?.ToString();
                    if (!string.IsNullOrEmpty(lastBoot))
                    {
                        // Seconds since the last boot in local time; a boot two hours ago gives
                        // "7200".
                        scan.Uptime = ((long)(DateTime.Now - ManagementDateTimeConverter.ToDateTime(lastBoot)).TotalSeconds).ToString();
                    }
                }

                var system = First("select Domain,PartOfDomain,DomainRole,Model,Manufacturer,UserName from Win32_ComputerSystem");
                if (system != null)
                {
                    scan.Computerdomain = system["Domain"]?.ToString();
                    scan.PartOfDomain = Convert.ToBoolean(system["PartOfDomain"] ?? false);
                    // Domain roles 4 and 5 are the backup and primary domain controllers.
                    scan.IsDomainController = Convert.ToInt32(system["DomainRole"] ?? 0) >= 4;
                    scan.Model = system["Model"]?.ToString();
                    scan.Manufacturer = system["Manufacturer"]?.ToString();
                    var user = system["UserName"]?.ToString();
                    if (!string.IsNullOrEmpty(user))
                    {
                        var parts = user.Split('\\');
                        scan.Userdomain = parts.Length > 1 ? parts[0] : scan.Userdomain;
                        scan.Username = parts.Last();
                        // A failing translation throws and skips the BIOS, product and network
                        // queries below.
                        scan.LoggedOnUserSID = ((SecurityIdentifier)new NTAccount(user).Translate(typeof(SecurityIdentifier))).Value;
                    }
                }

                scan.SerialNumber = First("select SerialNumber from Win32_BIOS")?["SerialNumber"]?.ToString();
                scan.ComputerUnique = First("select UUID from Win32_ComputerSystemProduct")?["UUID"]?.ToString();

                // Only the first IP-enabled adapter is read, and only the first address of its
                // array.
                var adapter = First("select IPAddress,MACAddress from Win32_NetworkAdapterConfiguration where IPEnabled = true");
                if (adapter != null)
                {
                    scan.LastknownIP = (adapter["IPAddress"] as string[])?.FirstOrDefault();
                    scan.MacAddress = adapter["MACAddress"]?.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Reading the computer's basic information failed: " + ex.Message);
            }

            return scan;
        }

        /// <summary>
        /// Returns the query's first object, or null when it finds none.
        /// </summary>
        private static ManagementBaseObject First(string query)
        {
            using (var searcher = new ManagementObjectSearcher(@"root\cimv2", query))
            {
                return searcher.Get().Cast<ManagementBaseObject>().FirstOrDefault();
            }
        }
    }
}
