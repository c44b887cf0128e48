using Ralvorix.Service.Utilities.RegistrySettings;

namespace Ralvorix.Service.Utilities.Monitoring
{
    /// <summary>
    /// Provides access to the monitoring settings stored in the registry.
    /// </summary>
    public static class MonitoringSettings
    {
                /// <summary>
        /// Registry setting names for monitoring.
        /// </summary>
        public static class SettingNames
        {
            /// <summary>
            /// The name of the setting for the monitoring collector host.
            /// </summary>
            public const string MonitoringCollectorHost = "MonitoringCollectorHost";

            /// <summary>
            /// The name of the setting for the monitoring collector port.
            /// </summary>
            public const string MonitoringCollectorPort = "MonitoringCollectorPort";

            /// <summary>
            /// The name of the setting for the monitoring collector source name.
            /// </summary>
            public const string MonitoringCollectorSourceName = "MonitoringCollectorSourceName";
        }

        /// <summary>
        /// Initializes static members of the <see cref="MonitoringSettings"/> class.
        /// </summary>
        static MonitoringSettings()
        {
            // Settings are read once, on first access to any member. Registry changes made later
            // are not seen until the process restarts.
            LoadConfiguration();
        }

        /// <summary>
        /// Retrieves the monitoring settings from the registry.
        /// </summary>
        private static void LoadConfiguration()
        {
            // The settings are read from the "MonitoringSettings" section. The key names below
            // match the constants in SettingNames.
            var registrySettings = new Settings("MonitoringSettings");
            CollectorSourceName = registrySettings.GetString("MonitoringCollectorSourceName", "MonitoringCollector1");
            // The port is kept as a string and is never parsed here. Callers must convert it and
            // handle bad values.
            CollectorPort = registrySettings.GetString("MonitoringCollectorPort", "9090");
            // No default is given for the host, so the result depends on what Settings.GetString
            // returns for a missing key.
            CollectorHost = registrySettings.GetString("MonitoringCollectorHost");
        }

        /// <summary>
        /// Gets the source name for the monitoring collector.
        /// </summary>
        public static string CollectorSourceName { get; private set; }

        /// <summary>
        /// Gets the port for the monitoring collector.
        /// </summary>
        public static string CollectorPort { get; private set; }

        /// <summary>
        /// Gets the host for the monitoring collector.
        /// </summary>
        public static string CollectorHost { get; private set; }
    }
}
