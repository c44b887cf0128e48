using Microsoft.Win32;

namespace Ralvorix.Echo.Shared.Tools
{
    /// <summary>
    /// Reads the installed .NET Framework 4.x release number, which Windows keeps as the Release
    /// value of HKLM\SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full.
    /// </summary>
    public class DotNetVersionUtils
    {
        private const string NdpKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";

        /// <summary>
        /// The lowest release number of each version, highest first.
        /// </summary>
        private static readonly (int Release, string Version)[] Releases =
        {
            (533320, "4.8.1"),
            (528040, "4.8"),
            (461808, "4.7.2"),
            (461308, "4.7.1"),
            (460798, "4.7"),
            (394802, "4.6.2"),
            (394254, "4.6.1"),
            (393295, "4.6"),
            (379893, "4.5.2"),
            (378675, "4.5.1"),
            (378389, "4.5")
        };

        /// <summary>
        /// 0 when the key or its Release value is missing.
        /// </summary>
        public int GetInstalledRelease()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(NdpKey))
            {
                return key?.GetValue("Release") is int release ? release : 0;
            }
        }

        public bool IsValidVersion(int minimumRelease)
        {
            return GetInstalledRelease() >= minimumRelease;
        }

        public string GetVersionByRegistryVersion(int release)
        {
            foreach (var entry in Releases)
            {
                if (release >= entry.Release)
                {
                    return entry.Version;
                }
            }

            return "No 4.5 or later version detected";
        }
    }
}
