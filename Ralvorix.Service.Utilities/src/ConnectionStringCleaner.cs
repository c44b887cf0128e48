namespace Ralvorix.Service.Utilities
{
    using System;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Utility class for cleaning connection strings
    /// </summary>
    public static class ConnectionStringCleaner
    {
        /// <summary>
        /// Fix missing replacements in Sql Server Connection Strings (SQL Server 2008 and later)
        /// </summary>
        /// <param name="connectionString"> The connection string </param>
        /// <returns> The fixed connection string </returns>
        public static string SqlCeCleanUp(string connectionString)
        {
            // Semicolons become newlines so each key=value pair sits on its own line for the $
            // anchor; '§' is turned into a single quote.
            return Regex.Replace(
                Regex.Replace(
                    connectionString.Replace(';', '\n').Replace('§', '\''),
                    "(.+)=(.+)=([^1\n]+)$",
                    "$1='$2=$3'",
                    RegexOptions.IgnoreCase | RegexOptions.Multiline,
                    TimeSpan.FromMilliseconds(200)).Replace('\n', ';'),
                "Integrated Security=SSPI",
                @"Integrated Security=SSPI;MultipleActiveResultSets=true",
                RegexOptions.IgnoreCase,
                TimeSpan.FromMilliseconds(200));
        }
    }
}
