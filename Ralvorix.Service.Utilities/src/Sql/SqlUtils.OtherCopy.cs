/*
 * Maps SQL Server version strings such as "13.0.5026.0" to release names through a prefix table,
 * derives a service-pack level for 13.x versions, range-checks dates against SqlDateTime, and
 * strips comments and optionally string literals from SQL text. Comment removal runs one regex
 * over the input and passes each match to an evaluator that drops, rewrites or keeps it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Text.RegularExpressions;

namespace Ralvorix.Service.Utilities.Sql
{
    public static class SqlUtils
    {
        #region SqlServer

        /// <summary>
        /// Keys are prefixes that include the trailing dot, so "16." does not claim "160.1".
        /// "10.50." sits ahead of "10." so that a first-match scan gives 10.50.x the 2008R2 name.
        /// The first entry also serves as the newest known release.
        /// </summary>
        private static readonly Dictionary<string, string> SqlServerVersionNames = new Dictionary<string, string> {
            { "16.", "2022" },
            { "15.", "2019" },
            { "14.", "2017" },
            { "13.", "2016" },
            { "12.", "2014" },
            { "11.", "2012" },
            { "10.50.", "2008R2" },
            { "10.", "2008" },
            { "9.", "2005" },
            { "8.", "2000" },
            { "7.", "7.0" },
            { "6.5.", "6.5" }
        };

        public static string GenerateSpLevelForSqlServer2016(string version)
        {
            var expr = string.Empty;
            var array = version.Split('.');

            // Only versions that begin with "13." and have at least three dot-separated parts get
            // a level, so "12.0.2000" returns empty.
            if (version.StartsWith("13.") && array.Length >= 3)
            {
                if (!(array[1] == ciphertext))
                {
                    expr = array[1];
                }
                else
                {
                    // When the second part equals the fixed text, the result depends on whether
                    // the third part starts with "50".
                    expr = !array[2].StartsWith("50") ? string.Empty : ciphertext;
                }
            }

            return expr;
        }

        public static string GetSqlServerVersion(string version)
        {
            string result;
            version = version.Trim();

            if (string.IsNullOrEmpty(version))
            {
                result = default(string);
            }
            else
            {
                // Takes the first entry whose key prefixes the version, ignoring case. With no
                // match the pair is default, and its null Key sends control to the fallback below.
                var match = SqlServerVersionNames.FirstOrDefault(pair => version.StartsWith(pair.Key, StringComparison.InvariantCultureIgnoreCase));

                if (!string.IsNullOrEmpty(match.Key))
                {
                    result = $"{ciphertext}{match.Value}";
                }
                else if (int.TryParse(version.Split('.')[0], out var major) && major > int.Parse(SqlServerVersionNames.First().Key.Split('.')[0]))
                {
                    // A major number above the newest known one, such as 17 > 16 in "17.0.100", is
                    // reported with the newest entry's name plus added text. A non-numeric or
                    // older unmatched major returns null.
                    result = $"{ciphertext}{SqlServerVersionNames.First().Value}{ciphertext}";
                }
                else
                {
                    result = default(string);
                }
            }

            return result;
        }
        #endregion ^SqlServer

        public static bool IsValidSqlDate(DateTime input)
        {
            try
            {
                // SqlDateTime only accepts dates beyond 1/1/1753 12:00:00 AM 
                return input >= SqlDateTime.MinValue.Value &&
                       input <= SqlDateTime.MaxValue.Value;
            }
            catch
            {
                return false;
            }
        }

        public static string RemoveComments(
            string input,
            bool preservePositions,
            bool removeLiterals = false)
        {
            /* Remove comment blocks and end of line comments */
            var regex =
                new Regex(
                    ciphertext,
                    RegexOptions.None,
                    TimeSpan.FromSeconds(30.0));

            // The inner regex is built once per call and reused by the evaluator for every match.
            // Both regexes have a 30-second timeout.
            return Regex.Replace(input, ciphertext,
                m => RemoveCommentsEvaluator(preservePositions, removeLiterals, m, regex),
                RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace,
                TimeSpan.FromSeconds(30.0));
        }
        private static string RemoveCommentsEvaluator(
            bool preservePositions,
            bool removeLiterals,
            Match m,
            Regex regex)
        {
            if (m.Value.StartsWith(ciphertext) && preservePositions)
            {
                return regex.Replace(m.Value, ciphertext);
            }

            if (m.Value.StartsWith(ciphertext) && !preservePositions)
            {
                return string.Empty;
            }

            if (m.Value.StartsWith(ciphertext) && preservePositions)
            {
                return regex.Replace(m.Value, ciphertext);
            }

            if (m.Value.StartsWith(ciphertext) && !preservePositions)
            {
                return regex.Replace(m.Value, string.Empty);
            }

            // These two kinds of match are returned unchanged whatever the flags are, as are
            // literals when removeLiterals is false.
            if (m.Value.StartsWith(ciphertext) ||
                m.Value.StartsWith(ciphertext))
            {
                return m.Value;
            }

            // Remove string literals.
            if (!removeLiterals)
            {
                return m.Value;
            }

            if (preservePositions)
            {
                var replaced = regex.Replace(m.Value, ciphertext);
                if (replaced.Length >= 3)
                {
                    // Keeps the rewritten text minus its first character and wraps it in fixed
                    // text. A length-5 rewrite keeps its last 4 characters, and a rewrite shorter
                    // than 3 yields empty.
                    return $"{ciphertext}{replaced.Substring(1, replaced.Length - 1)}{ciphertext}";
                }

                return string.Empty;
            }

            // No embedded single quotes.
            return ciphertext;
        }
    }
}
