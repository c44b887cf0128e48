/*
 * Builds a fixed, case-sensitive set of time-zone identifiers that callers can check strings
 * against. The identifiers are Windows-style abbreviations, single letters, region/city names,
 * POSIX-style TZ rule strings and offset strings. The static field is filled once from the keys of
 * a private table, and GetTimeZoneAbbreviations hands out that one set. The right-hand values of
 * the table are never read here, so only the keys affect behaviour.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Utilities
{
    /// <summary>
    /// Inside the Ralvorix.Service.Utilities namespace this name hides System.TimeZoneInfo, so code
    /// there that needs the framework type has to qualify it.
    /// </summary>
    public static class TimeZoneInfo
    {
        /// <summary>
        /// Initialized once, on first use of the class, by taking only the keys of the table; the
        /// mapped values are dropped. Neither the table nor this set is given a comparer, so
        /// lookups are ordinal and case-sensitive: "EST" is present but "est" and "Est" are not.
        /// </summary>
        private static readonly HashSet<string> TimeZoneAbbreviations = new HashSet<string>(time_zone_abbreviations().Keys);

        /// <summary>
        /// Builds a new dictionary on each call, but the only caller is the field initializer
        /// above, so it runs once per process. Keys must stay unique: a repeated key makes the
        /// collection initializer's Add throw ArgumentException. Because that happens during static
        /// initialization, the first access to the class would then fail with
        /// TypeInitializationException, and every later access would fail too.
        /// </summary>
        private static Dictionary<string, string> time_zone_abbreviations()
        {
            // Shared by the "A" and "AST" entries so the two keys always map to the same string.
            const string AzoresStandardTime = "Azores Standard Time";
            // A display-name style value rather than a zone ID. It is reused by "AT",
            // "Atlantic/Azores" and "Atlantic/Faeroe".
            const string AzoresDisplayName = "(UTC-01:00) Azores";
            // Keys are matched exactly as written, including punctuation, signs, slashes and
            // non-ASCII letters. For example, "Asia/Ürümqi" only matches input that uses the same
            // code points. With ordinal comparison, a decomposed Ü is a different key from the
            // precomposed one. A new entry with the same text as an existing key breaks class
            // initialization, as described on the method.
            return new Dictionary<string, string>
            {
                { "A", AzoresStandardTime },
                { "AST", AzoresStandardTime },
                { "ADT", "Atlantic Daylight Time" },
                { "AT", AzoresDisplayName },

                { "B", "Central Brazilian Standard Time" },
                { "BST", "GMT Standard Time" },
                { "BDT", "Bangladesh Standard Time" },
                { "BRST", "E. South America Standard Time" },
                { "BRT", "Bahia Standard Time" },
                { "BT", "Belarus Standard Time" },
                { "BTT", "Bhutan Standard Time" },

                { "C", "Central European Standard Time" },
                { "CST", "Central Standard Time" },
                { "CDT", "Cuba Daylight Time" },
                { "CEST", "Central European Standard Time" },
                { "CET", "Central Europe Standard Time" },

                { "D", "Central European Daylight Time" },
                { "DWT", "Central European Daylight Time" },

                { "E", "Central Egypt Standard Time" },
                { "EST", "Eastern Standard Time" },
                { "EDT", "Eastern Daylight Time" },
                { "EEST", "Central European Time" },
                { "EET", "East Europe Standard Time" },
                { "EAST", "New Zealand Standard Time" },
                { "EADT", "New Zealand Standard Time" },

                { "F", "Eastern European Time" },
                { "FWT", "Eastern European Time" },

                { "G", "Israeli Standard Time" },
                { "GMT", "GMT Standard Time" },

                { "H", "Israeli Daylight Time" },

                { "I", "Israeli Daylight Time" },

                { "K", "Kaliningrad Standard Time" },

                { "L", "Kaliningrad Standard Time" },

                { "M", "Greenwich Standard Time" },
                { "MSD", "Morocco Standard Time" },
                { "MSK", "Moscow Standard Time" },
                { "MST", "Mountain Standard Time" },
                { "MDT", "Mountain Daylight Time" },
                { "MMT", "Myanmar Standard Time" },

                { "N", "Greenwich Standard Time" },
                { "NFT", "Newfoundland Standard Time" },
                { "NPT", "Nepal Standard Time" },

                { "O", "W. Europe Standard Time" },
                { "OESZ", "E. Europe Standard Time" },
                { "OEZ", "E. Europe Standard Time" },

                { "P", "W. Europe Daylight Time" },
                { "PDT", "Pacific Daylight Time" },
                { "PST", "Pacific Standard Time" },
                { "PET", "Peru Standard Time" },
                { "PKT", "Pakistan Standard Time" },
                { "PMDT", "Pierre & Miquelon Standard Time" },
                { "PMST", "Pierre & Miquelon Standard Time" },

                { "Q", "Central Europe Daylight Time" },
                { "QYZT", "Tashkent Standard Time" },

                { "R", "Central Europe Daylight Time" },

                { "S", "Russian Standard Time" },

                { "T", "Russian Standard Time" },

                { "U", "Russian Standard Time" },

                { "V", "Russian Standard Time" },

                { "W", "Russian Standard Time" },

                { "X", "Russian Standard Time" },

                { "Y", "Russian Daylight Time" },

                { "Z", "Central Brazilian Standard Time" },

                { "WST", "West Central Africa Standard Time" },

                { "AEST", "AUS Eastern Standard Time" },
                { "AEDT", "AUS Eastern Standard Time" },

                { "ACST", "Cen. Australia Standard Time" },
                { "ACDT", "Cen. Australia Standard Time" },

                { "AWST", "W. Australia Standard Time" },

                { "HST", "Hawaiian Standard Time" },

                { "IST", "India Standard Time" },

                { "JST", "Tokyo Standard Time" },

                { "AKST", "Alaskan Standard Time" },

                { "SST", "Samoa Standard Time" },

                { "US/Pacific", "Pacific Standard Time" },

                { "US/Mountain", "Mountain Standard Time" },

                { "US/Central", "Central Standard Time" },

                { "US/Eastern", "Eastern Standard Time" },

                { "Brasilia", "E. South America Standard Time" },

                { "America/Godthab", "Greenland Standard Time" },

                { "US/Arizona", "US Mountain Standard Time" },

                { "America/Costa_Rica", "Central America Standard Time" },

                { "US/Venezuela", "Venezuela Standard Time" },

                { "Argentinean", "Argentina Standard Time" },

                { "America/Buenos_Aires", "Argentina Standard Time" },

                { "Brazil/East", "E. South America Standard Time" },

                { "Portuguese", "Mid-Atlantic Standard Time" },

                { "Brazil/DeNoronha", "UTC-02" },

                { "Africa/Casablanca", "Morocco Standard Time" },

                { "Atlantic/Cape_Verde", "Cape Verde Standard Time" },

                { "America/St_Johns", "Newfoundland Standard Time" },

                { "Asia/Tehran", "Iran Standard Time" },

                { "Europe/Moscow", "Russian Standard Time" },

                { "Asia/Vladivostok", "Vladivostok Standard Time" },

                { "Asia/Istanbul", "Turkey Standard Time" },

                { "Africa/Harare", "South Africa Standard Time" },

                { "Japanese", "Tokyo Standard Time" },

                { "GMT+3", "Arabic Standard Time" },

                { "Asia/Singapore", "Singapore Standard Time" },

                { "Tokelau", "W. Australia Standard Time" },

                { "Australia/Sydney", "AUS Eastern Standard Time" },

                { "Australia/North", "AUS Central Standard Time" },

                { "Australia/West", "Cen. Australia Standard Time" },

                { "Pacific/Honolulu", "Hawaiian Standard Time" },

                { "Asia/Brunei", "Pacific SA Standard Time" },

                { "Africa/Lagos", "W. Central Africa Standard Time" },

                { "Asia/Manila", "Taipei Standard Time" },

                { "Asia/Tunis", "W. Central Africa Standard Time" },

                { "Asia/Jerusalem", "Jerusalem Standard Time" },

                { "Asia/Kabul", "West Asia Standard Time " },

                { "Europe/Paris", "W. Europe Standard Time" },

                { "Asia/Seoul", "Korea Standard Time" },

                { "America/St_Kitts", "SA Western Standard Time" },

                { "Asia/Dubai", "Arabian Standard Time" },

                { "Greenwich", "Greenwich Standard Time" },

                { "Europe/Amsterdam", "W. Europe Standard Time" },

                { "Asia/Almaty", "Central Asia Standard Time" },

                { "Asia/Vientiane", "SE Asia Standard Time" },

                { "Australia/Queensland", "E. Australia Standard Time" },

                { "Asia/Jakarta", "SE Asia Standard Time" },

                { "America/La_Paz", "Pacific SA Standard Time" },

                { "America/Montevideo", "Bahia Standard Time" },

                { "Cote_d_Ivoire", "Greenwich Standard Time" },

                { "America/Panama", "SA Pacific Standard Time" },

                { "Asia/Shanghai", "China Standard Time" },

                { "Indian/Mauritius", "Mauritius Standard Time" },

                { "Europe/Berlin", "W. Europe Standard Time" },

                { "Pacific/Noumea", "Central Pacific Standard Time" },

                { "Atlantic/Azores", AzoresDisplayName },

                { "Asia/Riyadh", "Arab Standard Time" },

                { "Asia/Irkutsk", "North Asia East Standard Time" },

                { "Asia/Krasnoyarsk", "North Asia Standard Time" },

                { "America/Asuncion", "Paraguay Standard Time" },

                { "Asia/Baghdad", "Arabic Standard Time" },

                { "Etc/UCT", "UTC" },

                { "America/Guyana", "SA Western Standard Time" },

                { "Europe/Warsaw", "Central European Standard Time" },

                { "Asia/Yekaterinburg", "Ekaterinburg Standard Time" },

                { "Antarctica/Vostok", "N. Central Asia Standard Time" },

                { "Asia/Hong_Kong", "China Standard Time" },

                { "America/Mazatlan", "Mountain Standard Time (Mexico)" },

                { "America/Tegucigalpa", "Central Standard Time" },

                { "Africa/Windhoek", "Namibia Standard Time" },

                { "Atlantic/Bermuda", "Atlantic Standard Time" },

                { "America/Dawson_Creek", "US Mountain Standard Time" },

                { "Europe/Prague", "Central Europe Standard Time" },

                { "Asia/Yakutsk", "Yakutsk Standard Time" },

                { "America/Santiago", "Pacific Standard Time" },

                { "America/Marigot", "SA Western Standard Time" },

                { "America/Anguilla", "SA Western Standard Time" },

                { "America/Sao_Paulo", "Central Brazilian Standard Time" },

                { "Asia/Taipei", "Taipei Standard Time" },

                { "Asia/Gaza", "Egypt Standard Time" },

                { "Europe/Athens", "FLE Standard Time" },

                { "Europe/Madrid", "Romance Standard Time" },

                { "Atlantic/Canary", "GMT Standard Time" },

                { "Atlantic/Faeroe", AzoresDisplayName },

                {"CST-10CDT,M10.1.0,M4.1.0/3", "Canada Central Standard Time" },

                {"MST7MDT,M3.2.0,M11.1.0", "US Mountain Standard Time" },

                {"CST6CDT,M3.2.0,M11.1.0", "Central America Standard Time" },

                {"EST5EDT,M3.2.0/2,M11.1.0", "US Eastern Standard Time" },

                {"WET0WEST,M3.5.0/1,M10.5.0", "GMT Standard Time" },

                {"CST6CDT,M3.2.0/0,M11.1.0/1", "Central Brazilian Standard Time" },

                {"SAST2SAST,M9.1.0/0,M4.1.0/0", "Jordan Standard Time" },

                {"TAHT10", "Hawaiian Standard Time" },

                {"MSK-3", "Arabic Standard Time" },

                {"MSK-2", "Russian Standard Time" },

                {"MSK-5", "Russia Time Zone 10" },

                {"MST7MDT,M4.1.0,M10.5.0", "US Mountain Standard Time" },

                {"PST8PDT,M3.2.0/0,M11.1.0/1", "Pacific Standard Time" },

                {"CST3CDT,M9.3.5/2,M4.1.5/2", "SA Eastern Standard Time" },

                {"GMT-7", "SE Asia Standard Time" },

                {"GMT-8", "Ulaanbaatar Standard Time" },

                {"WIT-9", "Tokyo Standard Time" },

                {"AST3ADT,M3.2.0/0,M11.1.0/1", "Atlantic Standard Time" },

                {"STD0DST,M3.2.0/0,M11.1.0/1","America/Havana" },

                {"STD0DST,M3.5.0/1,M10.5.0/1", "Europe/Kaliningrad" },

                {"STD0DST,M3.5.0,M10.5.0/3", "Europe/Helsinki" },

                {"STD1DST,M10.5.0/2,M3.5.0/3", "Europe/Helsinki" },

                {"OESZ+2OEZ-3,M3.5.0/03:00:00,M10.5.0/04:00:00", "Europe/Helsinki" },

                {"OESZ-2OEZ-1,M3.5.0/01:00:00,M10.5.0/03:00:00","Europe/Tallinn" },

                {"STD+13DST,M9.5.0/2:00:00,M4.1.0/3:00:00", "Pacific/Chatham" },

                {"STD+7TAHST,M10.5.0,M4.5.0/3", "Pacific/Galapagos" },

                {"GMT+4", "Caucasus Standard Time" },

                { "-01:00", "Cape Verde Standard Time" },

                { "Asia/Ürümqi", "Central Asia Standard Time" }
            };
        }


        /// <summary>
        /// Returns the same HashSet instance on every call, not a copy. If any caller adds or
        /// removes entries, every later caller in the process sees that change.
        /// </summary>
        public static HashSet<string> GetTimeZoneAbbreviations()
        {
            return TimeZoneAbbreviations;
        }
    }
}
