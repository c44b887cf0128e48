/*
 * Works out which operating system the process runs on and maps it to one of the fixed BuildInOs
 * entries. GetOperatingSystem checks macOS, then Linux, then Windows, and calls one helper for the
 * platform that matches. Only the Windows helper looks at version numbers. Every result is a
 * shared static BuildInOs instance, not a copy, so a property a caller sets on it is seen by every
 * later caller.
 */
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Service.Logging;
using System;
using System.Runtime.InteropServices;

namespace Ralvorix.Echo.Client.BL.OsDetection
{
    /// <summary>
    /// Operatingsystem version detection
    /// </summary>
    public class OperatingSystemDetector
    {
        /// <summary>
        /// Gets the operating system.
        /// </summary>
        /// <returns>The operating system (version)</returns>
        public OperatingSystemVersion GetOperatingSystem()
        {
            // Stays Unknown when none of the three platform checks match.
            OperatingSystemVersion systemVersion = BuildInOs.Unknown;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                systemVersion = GetMacVersion();
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                systemVersion = GetLinuxVersion();
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                systemVersion = GetWindowsVersion();
            }

            Logger.Debug($"Detected OS: {systemVersion?.Os}");
            return systemVersion;
        }

        private OperatingSystemVersion GetWindowsVersion()
        {
            OperatingSystem operatingSystem = Environment.OSVersion;
            // Major picks the family block and Minor (subType) picks the entry within it; e.g. 6.1
            // goes to case 6 with subType 1.
            int subType = operatingSystem.Version.Minor;

            switch (operatingSystem.Version.Major)
            {
                case 4:
                {
                    if (subType == 0)
                    {
                        // Major 4, minor 0 fits two entries, so the platform ID separates them:
                        // Win32NT gives Nt4, anything else gives Win95.
                        return operatingSystem.Platform == PlatformID.Win32NT ? BuildInOs.Nt4 : BuildInOs.Win95;
                    }

                    if (subType == 10)
                    {
                        return BuildInOs.Win98;
                    }

                    // Any other minor under major 4 gives WinMe, e.g. 4.90.
                    return BuildInOs.WinMe;
                }

                case 5:
                {
                    if (subType == 0)
                    {
                        return BuildInOs.Win2000;
                    }

                    if (subType == 1)
                    {
                        return BuildInOs.WinXp;
                    }

                    return BuildInOs.Win2003;
                }

                case 6:
                {
                    if (subType == 0)
                    {
                        // A server entry and a workstation entry share each version number, so the
                        // server one is chosen only when VersionString contains the year text;
                        // e.g. 6.0 without "2008" gives Vista.
                        return operatingSystem.VersionString.Contains("2008") ? BuildInOs.Win2008 : BuildInOs.Vista;
                    }

                    if (subType == 1)
                    {
                        return operatingSystem.VersionString.Contains("2008") ? BuildInOs.Win2008R2 : BuildInOs.Win7;
                    }

                    if (subType == 2)
                    {
                        return operatingSystem.VersionString.Contains("2012") ? BuildInOs.Win2012 : BuildInOs.Win8;
                    }

                    if (subType == 3)
                    {
                        return operatingSystem.VersionString.Contains("2012") ? BuildInOs.Win2012R2 : BuildInOs.Win81;
                    }

                    // A minor above 3 leaves the switch and ends at WinFuture, e.g. 6.4.
                    break;
                }

                case 10:
                {
                    if (subType == 0)
                    {
                        return operatingSystem.VersionString.Contains("2016") ? BuildInOs.Win2016 : BuildInOs.Win10;
                    }

                    break;
                }
            }

            // Also reached for any major other than 4, 5, 6 or 10, e.g. 3 or 11.
            return BuildInOs.WinFuture;
        }

        private OperatingSystemVersion GetMacVersion()
        {
            // Gives MacOs10 whatever the actual macOS version is.
            return BuildInOs.MacOs10;
        }

        private OperatingSystemVersion GetLinuxVersion()
        {
            return BuildInOs.Linux;
        }
    }
}
