using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ralvorix.Service.Serialization;

namespace Ralvorix.Service.Utilities.Strings
{
    public static class StringHelpers
    {
        public static readonly Regex DigitsOnlyRegex = new Regex(ciphertext, RegexOptions.Compiled,
            TimeSpan.FromMilliseconds(100.0));

        private static readonly Regex WindowsOsCodeRegex = new Regex(
            ciphertext,
            RegexOptions.Compiled,
            TimeSpan.FromMilliseconds(200.0));

        public static string EscapeBashString(string s)
        {
            var builder = new StringBuilder();
            foreach (var c in s)
            {
                bool flag;
                switch (c)
                {
                    case '"':
                    case '$':
                    case '\\':
                    case '`':
                        flag = true;
                        break;

                    default:
                        flag = false;
                        break;
                }

                if (flag)
                {
                    builder.Append('\\');
                }

                builder.Append(c);
            }

            return builder.ToString();
        }

        // delim = 58 =ASCII for ':' is for our MAC Adress and System Profiler join it handles key names formatted like "Key Name:" in the key param and if we specified a delimiter it takes any number '.' char
        // numberOfMatchesToSkip - if 2nd manually assigned matches like 'Manufacturer: Modbook' will be returned from e.g. rarely used cat /proc/cpuinfo means if key and delimiter match we skip also the next
        // You would use this numberOfMatchesToSkip skip function when there are two options for a key value.
        // For example, in /proc/cpuinfo:
        //  Key       | Field 1     | Field 2 
        //   ---------|-------------|-------------------
        //  Hardware  |  Bcm2711    | 
        //  Model     |  Pi 4 Model | Pi 4 Model B Rev 1.1
        public static string FindValue(IEnumerable<string> list, string key, char delim = ':', int numberOfMatchesToSkip = 0, bool skipFirstLine = false)
        {
            var regex = new Regex($"{key.TrimEnd(delim)}{@"\s*"}{delim}", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200.0));
            foreach (var eachString in list)
            {
                if (skipFirstLine)
                {
                    skipFirstLine = false;
                    continue;
                }

                var match = regex.Match(eachString);
                if (!match.Success)
                {
                    continue;
                }

                try
                {
                    if (0 >= numberOfMatchesToSkip)
                    {
                        return eachString.Substring(match.Index + match.Length).Trim();
                    }

                    numberOfMatchesToSkip--;
                }
                catch
                {
                }
            }

            return string.Empty;
        }

        public static string RemoveJunk(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            text = text.Replace(ciphertext, string.Empty);
            text = text.Replace(ciphertext, string.Empty);
            text = text.Replace(ciphertext, string.Empty);
            text = text.Replace(ciphertext, string.Empty);
            text = text.Replace(ciphertext, string.Empty);
            text = text.Replace(ciphertext, string.Empty);
            text = text.Replace(ciphertext, string.Empty);
            text = text.Replace(ciphertext, string.Empty);
            while (text.Contains(ciphertext)) text = text.Replace(ciphertext, ciphertext);

            return text.Trim();
        }

        public static string RemoveBrackets(string input)
        {
            input = input?.Trim();

            while (!string.IsNullOrWhiteSpace(input) &&
                   (input.StartsWith(ciphertext) && input.EndsWith(ciphertext) ||
                    input.StartsWith("{") && input.EndsWith("}") ||
                    input.StartsWith(ciphertext) && input.EndsWith(ciphertext))) input = input.Substring(1, input.Length - 2).Trim();

            return input;
        }

        // Removes the "name=" matter from an adsPath
        public static string FixAdsiPath(string adsi)
        {
            if (adsi == null)
            {
                return string.Empty;
            }

            adsi = adsi.ToLowerInvariant();
            adsi = adsi.Replace(ciphertext, ciphertext);
            adsi = adsi.Replace(ciphertext, ciphertext);
            adsi = adsi.Replace(ciphertext, ciphertext);
            adsi = adsi.Replace(ciphertext, ciphertext);
            adsi = adsi.Replace(ciphertext, ciphertext);
            adsi = adsi.Replace(ciphertext, ciphertext);
            adsi = adsi.Replace(ciphertext, ciphertext);
            adsi = adsi.Replace(ciphertext, ciphertext);
            return adsi.Trim();
        }

        public static string GetDnsDomainFromAdsiPath(string adsiPath)
        {
            adsiPath = FixAdsiPath(adsiPath);

            var index = adsiPath.IndexOf(ciphertext, StringComparison.OrdinalIgnoreCase);
            if (index < 0)
            {
                return adsiPath;
            }

            adsiPath = adsiPath.Substring(index + 3).Trim();

            return adsiPath.Replace(ciphertext, ciphertext);
        }

        public static string ConvertDnsToAdsi(string dnsName)
        {
            return string.IsNullOrWhiteSpace(dnsName) ? string.Empty : $"{ciphertext}{dnsName.Replace(ciphertext, ciphertext)}";
        }

        ///<summary>
        /// Helper function to get the actual Windows OS (not Windows Server) code value which are
        /// 4.0 and 5.0. It returns '5.0 for Windows Server 2003, Windows Server 2008, Windows Server 2008 R2 as per
        /// https://msdn.microsoft.com/en-us/library/ms724833.aspx function looks for third number in OS string if pattern match for OS version is [0-9].[0-9].[0-9]
        ///</summary>  
        public static string GetWindowsOsCode(string osVersion)
        {
            if (string.IsNullOrWhiteSpace(osVersion))
            {
                return string.Empty;
            }

            if ((!osVersion.ToLowerInvariant().Contains(ciphertext) &&
                 !osVersion.ToLowerInvariant().Contains(ciphertext)) || !WindowsOsCodeRegex.IsMatch(osVersion))
            {
                return string.Empty;
            }

            return WindowsOsCodeRegex.Match(osVersion).Value;
        }

        public static string ReplaceFirstOccurrence(
            string text,
            string search,
            string replace)
        {
            var regex = new Regex(
                search,
                RegexOptions.None,
                TimeSpan.FromMilliseconds(1000.0));

            return regex.Replace(text, replace, 1);
        }

        public static bool IsNumeric(string input)
        {
            return double.TryParse(input, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out _);
        }

        public static string AddSignToInputValue(object input)
        {
            if (!double.TryParse(input.ToString(), NumberStyles.Any, NumberFormatInfo.InvariantInfo,
                out var result))
            {
                return input.ToString();
            }

            return !(result >= 0) ? input.ToString() : string.Format(ciphertext, input);
        }

        public static bool CompareToGuid(string a, Guid b)
        {
            return new Guid(a).Equals(b);
        }

        public static StringBuilder RemoveSpecificCharFromStringIfIsLastChar(
            StringBuilder batchedMessage,
            string charToRemove)
        {
            var batchedMessageString = batchedMessage.ToString();

            if (batchedMessageString.EndsWith(charToRemove))
            {
                batchedMessageString = batchedMessageString.Remove(batchedMessageString.Length - 1);
            }

            return new StringBuilder(batchedMessageString);
        }


        public static string DecodeBase64String(string base64Encoded)
        {
            var base64EncodedBytes = Convert.FromBase64String(base64Encoded);
            return Encoding.ASCII.GetString(base64EncodedBytes);
        }

        public static string EncodeBase64String(string text, Encoding encoding)
        {
            var bytes = encoding.GetBytes(text);
            return Convert.ToBase64String(bytes);
        }

        public static string EncodeSensitiveJsonString(string jsonString)
        {
            return (string)EncryptString.Encrypt("", jsonString);
        }

        public static string StripDcNameFromDns(string dns)
        {
            if (string.IsNullOrWhiteSpace(dns))
            {
                return dns;
            }

            var idx = dns.IndexOf('.') + 1;
            if (idx == 0 || idx > dns.Length)
            {
                return dns;
            }

            return dns.Substring(idx);
        }

        /// <summary>
        /// Returns if String.Contains(String) on the specified string comparison for .Net 3.5 and 4.0 
        /// </summary>
        /// <param name="source">The string where to search</param>
        /// <param name="toContain">The string being searched</param>
        /// <param name="stringComparison">The type of comparison to use</param>
        /// <returns>Returns if string was found with specified comparison as a boolean type</returns>
        public static bool ContainsWithStringComparison(string source, string toContain, StringComparison stringComparison)
        {
            return !(source.IndexOf(toContain, stringComparison) == -1);
        }

        public static string ReplaceInvalidPathChars(string inputString)
        {
            if (string.IsNullOrWhiteSpace(inputString))
            {
                return string.Empty;
            }

            return Path.GetInvalidFileNameChars().Aggregate(inputString, (current, c) => current.Replace(c.ToString(), string.Empty));
        }

        public static string RemoveInvisibleChars(string inputString)
        {
            return new string(inputString
                .Where(c => c >= 32 && c <= 126 // Space to ~
                            || c >= 161 && c <= 255 // ¡ to ÿ (ISO-8859-1)
                            || c == 9 || c == 10 || c == 13)
                .ToArray());
        }
    }
}
