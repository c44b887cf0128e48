/*
 * Exposes on/off feature flags read from the FeatureToggles section of the application
 * configuration. Each flag is resolved lazily on first read and then cached for the process
 * lifetime, so later config changes are not seen. A missing section or empty value falls back to
 * the flag's default. GetAsJson reports the current value of every public property.
 */
using Newtonsoft.Json;

using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;

namespace Ralvorix.Service.Utilities.FeatureToggling
{
    public static class FeatureTogglesProvider
    {
        /// <summary>
        /// The key looked up in configuration is the public property's name, taken via nameof.
        /// </summary>
        private static readonly Lazy<bool> _isDeviceRecognitionExtendedFingerPrintEnabled =
            new Lazy<bool>(() => ShouldBeEnabled(nameof(IsDeviceRecognitionExtendedFingerPrintEnabled), EnabledByDefault.Yes));
        private static readonly Lazy<bool> _isAutoUpdateEnabled =
            new Lazy<bool>(() => ShouldBeEnabled(nameof(IsAutoUpdateEnabled), EnabledByDefault.Yes));
        private static readonly Lazy<bool> _isAutoUpdatePhoneHomeEnabled =
            new Lazy<bool>(() => ShouldBeEnabled(nameof(IsAutoUpdatePhoneHomeEnabled), EnabledByDefault.No));

        public static bool IsDeviceRecognitionExtendedFingerPrintEnabled
        {
            get { return _isDeviceRecognitionExtendedFingerPrintEnabled.Value; }
        }

        public static bool IsAutoUpdateEnabled
        {
            get { return _isAutoUpdateEnabled.Value; }
        }

        public static bool IsAutoUpdatePhoneHomeEnabled
        {
            get { return _isAutoUpdatePhoneHomeEnabled.Value; }
        }

        private static bool ShouldBeEnabled(string featureTogglerKey, EnabledByDefault enabledByDefault)
        {
            bool? flag = TryGetFeatureEnableFlag(featureTogglerKey);
            return flag == null ? enabledByDefault == EnabledByDefault.Yes : flag.Value;
        }

        /// <summary>
        /// Example values: "1" gives true; "0", "2" or "yes" give false; a missing or empty value
        /// gives null, and the caller then applies the default.
        /// </summary>
        private static bool? TryGetFeatureEnableFlag(string featureTogglerKey)
        {
            var featureTogglesSection = ConfigurationManager.GetSection("FeatureToggles") as NameValueCollection;
            if (featureTogglesSection == null)
                return null;

            var configValueString = featureTogglesSection[featureTogglerKey];
            if (string.IsNullOrEmpty(configValueString))
                return null;

            int configValueInt;

            if (int.TryParse(configValueString, out configValueInt))
                return configValueInt == 1;

            return false;
        }

        public static string GetAsJson()
        {
            // Reading each property through reflection forces every lazy flag to load. Output
            // looks like {"IsAutoUpdateEnabled":true,...}.
            return JsonConvert.SerializeObject(typeof(FeatureTogglesProvider).GetProperties().ToDictionary(info => info.Name, info => info.GetValue(null)));
        }
    }
}
