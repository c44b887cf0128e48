/*
 * Reads entries from the application's appSettings through ConfigurationManager and turns each
 * into a typed value, falling back to the caller's default when the key is missing or its text
 * does not parse. The integer and double readers can also reject values below an optional minimum,
 * and return the default in that case. Each method reads its key once and keeps no state, so the
 * calls can be made in any order.
 */
using System;
using System.Configuration;

namespace Ralvorix.Service.Utilities
{
    public static class ConfigurationReader
    {
        public static string GetStringSetting(string key, string defaultValue = null)
        {
            // AppSettings gives null for a key that is absent, so the check below handles a
            // missing key and an empty value in the same way.
            string appSetting = ConfigurationManager.AppSettings[key];

            // this happens both when the defaultValue is null and when the appSetting doesn't exist in config properties and is not specified under defaultValue
            if (string.IsNullOrEmpty(appSetting)) 
            {
                return defaultValue;  
            }
            else
            {
                return appSetting;
            }
        }

        public static int GetIntSetting(string key, int defaultValue, int? minimumValue = null)
        {
            int value;
            // With no minimum, value < null is false under lifted comparison, so every parsed int
            // passes. With a minimum of 5, the text "3" gives the default and "5" is returned.
            if (int.TryParse(ConfigurationManager.AppSettings[key], out value) && !(value < minimumValue))
            {
                return value;
            }

            return defaultValue;
        }

        public static int? GetNullableIntSetting(string key, int? defaultValue)
        {
            int value;
            if (int.TryParse(ConfigurationManager.AppSettings[key], out value))
            {
                return value;
            }

            return defaultValue;
        }

        public static double GetDoubleSetting(string key, double defaultValue, double? minimumValue = null, bool excludeMinimumValue = false)
        {
            double value;
            // The excludeMinimumValue flag makes the minimum exclusive: with a minimum of 0, the
            // text "0" is kept unless the flag is true. A null minimum makes both comparisons
            // false, so every parsed double passes. Parsing uses the current culture.
            if (double.TryParse(ConfigurationManager.AppSettings[key], out value) && 
                (excludeMinimumValue && !(value <= minimumValue) || (!excludeMinimumValue && !(value < minimumValue))))
            {
                return value;
            }

            return defaultValue;
        }

        public static TimeSpan GetTimeSpanSetting(string key, TimeSpan defaultValue)
        {
            int value;
            // The setting is a whole number of seconds, so "90" becomes 1 minute 30 seconds. Text
            // such as "00:01:30" fails the parse and gives the default.
            if (int.TryParse(ConfigurationManager.AppSettings[key], out value))
            {
                return TimeSpan.FromSeconds(value);
            }

            return defaultValue;
        }

        public static Enum GetEnumSetting<TEnum>(string key, TEnum defaultValue) where TEnum : struct, Enum
        {
            TEnum value;
            // Enum.TryParse matches member names case-sensitively and also accepts numeric text.
            // The parsed TEnum is returned boxed as Enum.
            if (Enum.TryParse(ConfigurationManager.AppSettings[key], out value))
            {
                return value;
            }

            return defaultValue;
        }
    }
}
