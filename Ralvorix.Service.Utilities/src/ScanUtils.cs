using System;
using System.Management;

namespace Ralvorix.Service.Utilities
{
    /// <summary>
    /// Shared WMI settings for the scanners: query timeouts read from the app config (minutes),
    /// and a check that a scope answers.
    /// </summary>
    public static class ScanUtils
    {
        public const string WmiQueryTimeoutSetting = "WmiQueryTimeoutInMinutes";

        public static TimeSpan GetWmiQueryTimeoutFromSettingsOrDefaultTo3Minutes()
        {
            return TimeSpan.FromMinutes(ConfigurationReader.GetIntSetting(WmiQueryTimeoutSetting, 3));
        }

        public static TimeSpan GetWmiQueryTimeoutFromSettingsOrDefaultTo15Minutes()
        {
            return TimeSpan.FromMinutes(ConfigurationReader.GetIntSetting(WmiQueryTimeoutSetting, 15));
        }

        public static InvokeMethodOptions DefaultInvokeOptions()
        {
            return new InvokeMethodOptions(null, GetWmiQueryTimeoutFromSettingsOrDefaultTo3Minutes());
        }

        /// <summary>
        /// False when the scope cannot be connected.
        /// </summary>
        public static bool IsWmiResponsive(ManagementScope scope)
        {
            try
            {
                if (!scope.IsConnected)
                {
                    scope.Connect();
                }

                return scope.IsConnected;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
