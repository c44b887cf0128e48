using System;
using System.Configuration;

namespace Ralvorix.Service.Utilities
{
    /// <summary>
    /// This class gets values from the application configuration file and casts them to the correct types.
    /// </summary>
    public static class ConfigurationReader
    {
        /// <summary>Gets string settings from the configuration file</summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A string containing the settings.</returns>
        public static string GetStringSetting(string key, string defaultValue = null)
        {
            // An empty value counts as missing, so the default is returned.
            String readValue = ConfigurationManager.AppSettings[key];
            return !string.IsNullOrEmpty(readValue) ? readValue : defaultValue;
        }

        /// <summary>Gets int settings from the configuration file</summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="minimumValue">The minimum value of the int(not inclusive).</param>
        /// <returns>An int containing the settings.</returns>
        public static int GetIntSetting(string key, int defaultValue = 0, int? minimumValue = null)
        {
            int readValue;
            // A missing key or unparsable text gives the default.
            return int.TryParse(ConfigurationManager.AppSettings[key], out readValue) ? readValue < minimumValue ? defaultValue : readValue : defaultValue;
        }

        /// <summary>Gets bool settings from the configuration file</summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="valueWhenEmpty">The value when the key is present but empty.</param>
        /// <param name="valueWhenInvalid">The value when the text is not a bool.</param>
        /// <returns>A bool containing the settings.</returns>
        public static bool GetBooleanSetting(string key, bool defaultValue = false, bool valueWhenEmpty = false, bool valueWhenInvalid = false)
        {
            String readValue = ConfigurationManager.AppSettings[key];
            if (readValue == null)
            {
                return defaultValue;
            }

            bool value;
            return readValue.Length == 0 ? valueWhenEmpty : bool.TryParse(readValue, out value) ? value : valueWhenInvalid;
        }

        /// <summary>
        /// Gets double value from the configuration file
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="minimumValue">The minimum value of the int(not inclusive).</param>
        /// <param name="excludeMinimumValue">if set to <c>true</c> [exclude minimum value].</param>
        /// <returns>A double containing the setting.</returns>
        public static double GetDoubleSetting(string key, double defaultValue, double? minimumValue = null, bool excludeMinimumValue = false)
        {
            double readValue;
            return !double.TryParse(ConfigurationManager.AppSettings[key], out readValue) ? defaultValue :
                excludeMinimumValue ? readValue <= minimumValue ? defaultValue : readValue :
                readValue < minimumValue ? defaultValue : readValue;
        }

        /// <summary>Gets TimeSpan settings from the configuration file</summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A TimeSpan containing the settings.</returns>
        public static TimeSpan GetTimeSpanSetting(string key, TimeSpan defaultValue)
        {
            int readValue;
            return int.TryParse(ConfigurationManager.AppSettings[key], out readValue) ? TimeSpan.FromSeconds(readValue) : defaultValue;
        }
    }
}
