/*
 * Reports the host operating system and which target systems it can scan: a Windows host can scan
 * all three, a macOS host only macOS and a Linux host only Linux.
 */
using System;
using Ralvorix.Service.Utilities.Extensions;

namespace Ralvorix.Service.Utilities.Tools
{
    public class OperatingSystemHelper : IOperatingSystemHelper
    {
        /// <summary>
        /// Computed once when the type initializes; GetOsName recomputes the value instead of
        /// reading this field.
        /// </summary>
        public static readonly OSPlatform CurrentOS = GetOSPlatform();

        public bool IsWindows()
        {
            return OperatingSystem.IsWindows();
        }

        public bool IsMacOS()
        {
            return OperatingSystem.IsMacOS();
        }

        public bool IsLinux()
        {
            return OperatingSystem.IsLinux();
        }

        public string GetOsName()
        {
            return GetOSPlatform().ToString();
        }

        /// <summary>
        /// Checks Windows, then Linux, then macOS, and returns Unknown for any other host.
        /// </summary>
        private static OSPlatform GetOSPlatform()
        {
            if (OperatingSystem.IsWindows())
            {
                return OSPlatform.Windows;
            }
            
            if (OperatingSystem.IsLinux())
            {
                return OSPlatform.Linux;
            }

            if (OperatingSystem.IsMacOS())
            {
                return OSPlatform.MacOS;
            }

            return OSPlatform.Unknown;
        }

        public string GetRid()
        {
            return EnvironmentExtensions.GetEnvironmentRid();
        }

        public bool CanScanWindows()
        {
            return IsWindows();
        }

        public bool CanScanMacOS()
        {
            return IsWindows() || IsMacOS();
        }

        public bool CanScanLinux()
        {
            return IsWindows() || IsLinux();
        }
    }
}
