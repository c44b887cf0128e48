/*
 * Turns a column-aligned logon listing into LinuxUserLogon records. ParseLinuxUserLogonsCommand
 * drops blank lines and the first remaining line, then finds each row's timestamp with a regex and
 * parses it with TryParseDate. It reads user name, port and source from the text before the
 * timestamp using fixed column widths, and the GetInterestingText overloads cut, trim and vet
 * those slices. Rows whose timestamp can't be found or parsed are skipped and counted, with one
 * warning when any fail.
 */
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Ralvorix.Service.Utilities;

namespace Ralvorix.Scanning.Linux.Parsers
{
    public class UserLogonParser : IUserLogonParser
    {
        public UserLogonParser()
        {
        }
        
        public List<LinuxUserLogon> ParseLinuxUserLogonsCommand(
            string userLogonsCommandResult)
        {
            var test = userLogonsCommandResult.Split('\n').ToList();
            test.RemoveAll(x => x == string.Empty);
            // The first non-empty line is dropped unconditionally; input with no non-empty line
            // makes RemoveAt throw ArgumentOutOfRangeException.
            test.RemoveAt(0);

            var unparsableLines = 0;
            var users = new List<LinuxUserLogon>();

            foreach (var inputLine in test)
            {
                // A match that runs past 200 ms throws RegexMatchTimeoutException, which is not
                // caught here.
                var date = Regex.Match(inputLine, Constants.RegularExpressions.RegexLinuxDateFormatted, RegexOptions.None, TimeSpan.FromMilliseconds(200));

                if (!date.Success || !TryParseDate(date.Value, out var result))
                {
                    Logger.LogSection(LogSection.LINUXPARSING, LogLevel.DEBUG, "Failed to parse line: " + inputLine);
                    unparsableLines++;
                    continue;
                }

                var withoutTimestamp = inputLine.Substring(0, date.Index);
                var firstSpaceIndex = withoutTimestamp.IndexOf(' ');
                if (firstSpaceIndex < 0)
                {
                    firstSpaceIndex = withoutTimestamp.Length;
                }
                var userName = withoutTimestamp.Substring(0, firstSpaceIndex);
                // The user column is taken as 16 bytes wide, counted in UTF-8 bytes, not chars.
                // For 'root' (4 bytes), extraSpace is 12, the port column starts at 4 + 12 + 1 =
                // 17 and the source column at 17 + 8 + 1 = 26. A name of 16 or more bytes gets no
                // padding.
                var extraSpace = Math.Max(0, 16 - Encoding.UTF8.GetByteCount(userName));

                var ttySection = firstSpaceIndex + extraSpace + 1;
                var sourceSection = ttySection + 8 + 1;

                var ipAddress = GetInterestingText(withoutTimestamp, sourceSection, withoutTimestamp.Length);
                // A source slice of exactly 16 characters, followed by one trailing space, gives
                // an empty IpAddress instead of being checked as an address.
                var hasEmptyTty = ipAddress.Length == 16 && withoutTimestamp.EndsWith(ipAddress + @" ", StringComparison.Ordinal);

                var userLogon = new LinuxUserLogon
                {
                    UserName = userName,
                    Port = GetInterestingText(withoutTimestamp, ttySection, sourceSection),
                    IpAddress = hasEmptyTty ? string.Empty : GetInterestingText(ipAddress),
                    LogonTime = result
                };

                users.Add(userLogon);
            }

            if (unparsableLines > 0)
            {
                Logger.LogSection(
                    LogSection.LINUXPARSING,
                    LogLevel.WARNING,
                    $"Failed to parse {unparsableLines} out of {test.Count} log lines");
            }

            return users;
        }
        
        private static string GetInterestingText(string str, int start, int end)
        {
            end = Math.Min(end, str.Length);
            // A row too short to reach the column gives an empty string, not an exception; for
            // example, a 20-character text with start 26 returns empty.
            if (end <= start)
            {
                return string.Empty;
            }

            return str.Substring(start, end - start).Trim();
        }

        // Text with a colon is taken as IPv6, e.g. "2001:db8:0:1::20" or "fe80::89c:accf:fac2:3333%docker0";
        // IPAddress.TryParse has the last word.
        
        private static string GetInterestingText(string str)
        {
            // Everything from the first '%' on is cut off, so 'fe80::1%eth0' is checked and
            // returned as 'fe80::1'. A host name with letters beyond a–f fails the character test
            // and yields an empty string.
            var ipData = str.Split('%')[0];
            var isIpv6 = ipData.Contains(':') && ipData.All(c => c.IsHexDigit() || c == '.' || c == ':' || c == '[' || c == ']');
            var isIpv4 = !ipData.Contains(':') && ipData.All(c => c.IsHexDigit() || c == '.');
            if (((isIpv6 || isIpv4) && ipData.Length <= 45) && IPAddress.TryParse(ipData, out var ip))
            {
                return ipData;
            }

            return string.Empty;
        }
        
        private static bool TryParseDate(string input, out DateTime result)
        {
            var formattedInput = Regex.Replace(input, Constants.RegularExpressions.RegexWhiteSpaceCharacters, @" ", RegexOptions.None, TimeSpan.FromMilliseconds(200));
            var formats = new[] { @"ddd MMM d HH:mm:ss yyyy", @"ddd MMM d HH:mm:ss zzz yyyy" };
            // Both formats are tried under every culture GetCultures returns, and the first
            // culture that parses wins; the single 'd' accepts one- or two-digit days. On success,
            // DateTime keeps the clock time and drops any parsed offset. If no culture matches,
            // the method returns false with default(DateTime).
            foreach (var culture in CultureInfo.GetCultures(CultureTypes.AllCultures))
            {
                if (DateTimeOffset.TryParseExact(formattedInput, formats, culture, DateTimeStyles.None, out var tryParseResult))
                {
                    result = tryParseResult.DateTime;
                    return true;
                }
            }

            result = default(DateTime);
            return false;
        }
    }
}
