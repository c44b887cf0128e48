using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Ralvorix.Service.Utilities.ELinq;

namespace Ralvorix.Service.Utilities.Strings
{
    public static class MyStrings
    {
        private static readonly List<string> TrimmableTypeNames = new List<string> {
            ciphertext,
            ciphertext,
            ciphertext,
            ciphertext,
            ciphertext,
            ciphertext
        };

        public static bool IsNumeric(string input)
        {
            return double.TryParse(input, out _);
        }

        public static string SecureStringToString(SecureString value)
        {
            if (value == null)
            {
                return null;
            }

            var ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }

        public static SecureString StringToSecureString(string value)
        {
            value ??= string.Empty;

            var result = new SecureString();
            foreach (var c in value)
            {
                result.AppendChar(c);
            }

            return result;
        }

        public static bool IsDBNull(object o)
        {
            return o == DBNull.Value;
        }

        public static int CompareVersions(string strA, string strB)
        {
            var a = new Version(strA.Replace(',', '.'));
            var b = new Version(strB.Replace(',', '.'));
            return a.CompareTo(b);
        }

        /// <Summary>Works as the same as in visual basic</Summary>
        /// <Param name="input"> A string value</Param>
        /// <Returns>A integer value if the input contains numeric data or 0 in any other case.</Returns>
        public static int Val(string input)
        {
            var sb = new StringBuilder();
            foreach (Match eachMatch in Regex.Matches(input.Trim(),
                ciphertext,
                RegexOptions.None,
                TimeSpan.FromMilliseconds(100.0))) sb.Append(eachMatch.ToString());

            return !int.TryParse(sb.ToString(), out var result)
                ? 0
                : result;
        }

        /// <Summary>Works as the same as in visual basic</Summary>
        /// <Param name="input"> A string value</Param>
        /// <Returns>A string value</Returns>
        /// <Example> Left("ABCDEF", 3) returns "ABC"</Example>
        /// <Exception cref="ArgumentOutOfRangeException">Thrown when length is less than zero</Exception>
        public static string Left(string input, int length)
        {
            if (input == null)
            {
                input = string.Empty;
            }

            if (length < 0)
            {
                throw new ArgumentOutOfRangeException(
                    ciphertext,
                    ciphertext);
            }

            if (length == 0 || input.Length == 0)
            {
                return string.Empty;
            }

            if (input.Length <= length)
            {
                return input;
            }

            return input.Substring(0, length);
        }

        /// <Summary>Works as the same as in visual basic</Summary>
        /// <Param name="input"> A string value</Param>
        /// <Returns>A string value</Returns>
        /// <Example> Right("ABCDEF", 3) returns "DEF"</Example>
        /// <Exception cref="ArgumentOutOfRangeException">Thrown when length is less than zero</Exception>
        public static string Right(string input, int length)
        {
            if (input == null)
            {
                input = string.Empty;
            }

            if (length < 0)
            {
                throw new ArgumentOutOfRangeException(
                    ciphertext,
                    ciphertext);
            }

            if (length == 0 || input.Length == 0)
            {
                return string.Empty;
            }

            return input.Length < length ? input : input.Substring(input.Length - length, length);
        }

        /// <Summary>Works as the same as in visual basic</Summary>
        /// <Param name="input"> A string value</Param>
        /// <Param name="startIndex"> The starting character position for the substring</Param>
        /// <Param name="length"> The length of the desired substring</Param>
        /// <Returns>A string value</Returns>
        /// <Example> Mid("ABCDEF", 4, 2) returns "EF"</Example>
        public static string Mid(string input, int startIndex, int length)
        {
            var result = string.Empty;

            if (input == null ||
                input.Length <= 0 ||
                startIndex >= input.Length)
            {
                return result;
            }

            if (startIndex + length > input.Length)
            {
                length = input.Length - startIndex;
            }

            result = input.Substring(startIndex, length);
            return result;
        }

        /// <Summary>Works as the same as in visual basic</Summary>
        /// <Param name="input"> A string value</Param>
        /// <Param name="startIndex"> The starting character position for the substring</Param>
        /// <Returns>A string value</Returns>
        /// <Example> Mid("ABCDEF", 4) returns "EF"</Example>
        public static string Mid(string input, int startIndex)
        {
            if (input == null || input.Length <= 0 || startIndex >= input.Length)
            {
                return string.Empty;
            }

            return input.Substring(startIndex);
        }

        /// <Summary>Works as the same as in visual basic</Summary>
        /// <Param name="text"> A string value</Param>
        /// <Returns>An integer value representing the length of the input string</Returns>
        /// <Example> Len("ABCDEF") returns 6</Example>
        public static int Len(string text)
        {
            return text?.Length ?? 0;
        }

        /// <Summary>Works as the same as in visual basic</Summary>
        /// <Param name="input"> A string value</Param>
        /// <Returns>A string value</Returns>
        /// <Example> UCase("abcdef") returns "ABCDEF"</Example>
        public static string UCase(string input)
        {
            return input == null ? string.Empty : input.ToUpperInvariant();
        }

        public static string UCaseFirst(string s)
        {
            // Check for empty string.
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }

            var arr = s.ToCharArray();
            arr[0] = char.ToUpper(arr[0]);
            return new string(arr);
        }

        /// <Summary>Works as the same as in visual basic</Summary>
        /// <Param name="input"> A string value</Param>
        /// <Returns>A string value</Returns>
        /// <Example> LCase("ABCDEF") returns "abcdef"</Example>
        public static string LCase(string input)
        {
            return input == null ? string.Empty : input.ToLowerInvariant();
        }

        public static string Trim(object input)
        {
            return input == null ? string.Empty : input.ToString().Trim();
        }

        public static int InStr(string str, string searchFor)
        {
            return str.IndexOf(searchFor, 0, StringComparison.Ordinal);
        }

        /// <summary>
        ///     Works exactly same as vb6 Chr() using ASCII value.
        /// </summary>
        /// <param name="i"> The ASCII value to convert</param>
        /// <returns>Character converted char from ASCII value
        /// </returns>
        public static char Chr(int i)
        {
            return (char)i;
        }

        public static string Replace(string str, string search, string replaceBy)
        {
            return string.IsNullOrEmpty(str) ? str : str.Replace(search, replaceBy);
        }

        public static short Asc(string input)
        {
            return Encoding.Default.GetBytes(input)[0];
        }

        public static string VbLf => ciphertext;

        public static string VbCr => ciphertext;

        public static string VbCrLf => ciphertext;

        public static string VbTab => ciphertext;


        public static string ReplaceFirst(string text, string search, string replace)
        {
            if (text == null)
            {
                text = string.Empty;
            }

            var pos = text.IndexOf(search, StringComparison.Ordinal);
            if (pos < 0)
            {
                return text;
            }

            var sb = new StringBuilder();
            sb.Append(text.AsSpan(0, pos).ToString());
            sb.Append(replace);
            sb.Append(text.AsSpan(pos + search.Length).ToString());

            return sb.ToString();
        }

        public static string ReplaceFirst(
            string text,
            string search,
            string replace,
            StringComparison r)
        {
            if (text == null)
            {
                text = string.Empty;
            }

            var pos = text.IndexOf(search, r);
            if (pos < 0)
            {
                return text;
            }

            var sb = new StringBuilder();
            sb.Append(text.AsSpan(0, pos).ToString());
            sb.Append(replace);
            sb.Append(text.Substring(pos + search.Length));

            return sb.ToString();
        }

        public static string XMLDecode(string text)
        {
            return XmlConvert.DecodeName(text);
        }

        /// <Summary>
        ///     In the case where a Windows filename begins (ignoring case)
        ///     with CON, PRN, AUX, CLOCK$, NUL, COM#, or LPT# and that has a first
        ///     character of period (".") or a colon (":"), PowerShell cannot
        ///     delete the file.
        /// </Summary>
        /// <param name="name">String value</param>
        /// <returns>
        ///     Empty if filename starts with any of / \ : * ? " ' ` < > | % ..... ' or escape char // ELJ366
        /// </returns>
        public static string FixFilename(string name)
        {
            // File name must not contain any of the following. ELJ329
            const string
                invalidChars = ciphertext;

            // Remove invalid chars.
            for (var i = 0; i < invalidChars.Length; i++)
            {
                name = name.Replace(invalidChars[i].ToString(), string.Empty);
            }

            // Remove all control chars. ELJ329
            for (var i = 0; i < ' '; i++)
            {
                name = name.Replace(((char)i).ToString(), string.Empty);
            }

            // Trim trailing "." or " " char, but preserve '../' ELJ329
            var end = name.Length - 1;
            while (end >= 0 && (name[end] == '.' || name[end] == ' '))
            {
                end--;
            }

            name = name.Substring(0, end + 1);

            // Check for reserved words.
            string[] invalidNames =
            {
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext,
                ciphertext
            };

            var temp = name.ToUpperInvariant();
            foreach (var t in invalidNames)
            {
                // If file name matches or starts with a reserved word then clear the name. ELJ380
                if (temp == t || temp.StartsWith(t + ciphertext))
                {
                    name = string.Empty;
                    break;
                }
            }

            return name;
        }

        public static bool Like(string toSearch, string toFind)
        {
            var rx = toFind;

            // Escape any regex chars already in the string. ELJ368
            rx = new Regex(ciphertext,
                    RegexOptions.None,
                    TimeSpan.FromMilliseconds(200.0))
                .Replace(rx, m => $"\\{m.Value}");

            // Translate SQL 'like' to regex. ELJ368
            rx = rx.Replace('_', '.')
                .Replace(ciphertext, ciphertext)
                .Insert(0, ciphertext) + "$";
            var regex = new Regex(
                rx,
                RegexOptions.Singleline,
                TimeSpan.FromMilliseconds(200.0));
            return regex.IsMatch(toSearch);
        }

        public static string Coalesce(params string[] inputs)
        {
            if (inputs.IsNullOrEmpty())
            {
                return string.Empty;
            }

            for (var index = 0; index < inputs.Length; index++)
            {
                if (!string.IsNullOrWhiteSpace(inputs[index]))
                {
                    return inputs[index];
                }
            }

            return string.Empty;
        }

        // Cleans a software name using its associated version number
        // Ex: CleanSoftwareName("Asana 0.4.0", "0.4.0") --> "Asana"
        public static string CleanSoftwareName(string softwareName, string softwareVersion, Action<string> progressCallback = null)
        {
            LogProgress(ciphertext + softwareName + ciphertext + softwareVersion + ciphertext, progressCallback);

            if (string.IsNullOrWhiteSpace(softwareName))
            {
                return softwareName;
            }

            // Check for serial number or license key embedded in version string
            if (!string.IsNullOrWhiteSpace(softwareVersion) &&
                Regex.IsMatch(softwareVersion, ciphertext, RegexOptions.None,
                    TimeSpan.FromMilliseconds(100.0)) &&
                Regex.IsMatch(softwareVersion, ciphertext, RegexOptions.None,
                    TimeSpan.FromMilliseconds(100.0)))
            {
                if (softwareName.Trim().EndsWith(softwareVersion))
                {
                    // Easy case: the trailing part of name has same value as version
                    var trimmedName = softwareName.Trim();
                    // One trailing separator char, if any, goes with the version.
                    var cut = trimmedName.Substring(0, Math.Max(0, trimmedName.Length - softwareVersion.Length));
                    return (cut.Length > 0 && !char.IsLetterOrDigit(cut[cut.Length - 1]) ? cut.Substring(0, cut.Length - 1) : cut).Trim();
                }

                // Less easy case: strip the 'final exp' part off the version string to see if it still matches part of the name
                softwareVersion = softwareVersion.Substring(0, softwareVersion.LastIndexOf(ciphertext));
            }

            var result = Version.TryParse(softwareVersion, out var version);

            if (string.IsNullOrWhiteSpace(softwareName) || string.IsNullOrWhiteSpace(softwareVersion) || !result)
            {
                LogProgress(!result ? ciphertext : ciphertext, progressCallback);
                return softwareName;
            }

            var cleanedName = softwareName.Trim();

            // Handle the case when the version in name's from is longer than actual version then test it with shorter versions
            //
            // Example:
            //     SoftwareName: Microsoft Silverlight 5.1.20913.0
            //     SoftwareVersion: 5.1.20913
            cleanedName = GetProcessedVersion(version, cleanedName);

            if (cleanedName.EndsWith(softwareVersion) && cleanedName.Length > softwareVersion.Length)
            {
                cleanedName = cleanedName.Substring(0, cleanedName.Length - softwareVersion.Length);
            }

            cleanedName = cleanedName.Trim(' ', '-');

            // Must sometimes chop off the final letter if it follows the version. Ex: "7zip 8.4.2a x64" --> "7zip x64"
            cleanedName = cleanedName.EndsWith(ciphertext, StringComparison.InvariantCultureIgnoreCase)
                ? cleanedName.Substring(0, cleanedName.Length - 2)
                : cleanedName;

            if (string.IsNullOrWhiteSpace(cleanedName))
            {
                LogProgress(ciphertext, progressCallback);
            }

            return cleanedName;
        }

        private static string GetProcessedVersion(Version version, string cleanedName)
        {
            var numVersionParts = (version.Major > -1 ? 1 : 0) + (version.Minor > -1 ? 1 : 0) +
                                  (version.Build > -1 ? 1 : 0) + (version.Revision > -1 ? 1 : 0);
            for (var i = numVersionParts; i > 1; i--)
            {
                var shorterVersionString = version.ToString(i);

                if (!cleanedName.EndsWith(shorterVersionString) ||
                    cleanedName.Length <= shorterVersionString.Length)
                {
                    continue;
                }

                cleanedName = cleanedName.Substring(0, cleanedName.Length - shorterVersionString.Length);
                break;
            }

            return cleanedName;
        }

        private static void LogProgress(string logMessage, Action<string> progressCallback)
        {
            if (progressCallback == null)
            {
                Logging.Logger.LogSection(Logging.LogSection.UTILITIES, Logging.LogLevel.NONE, logMessage,
                    Logging.LoggingType.RECONCILIATION);
            }
            else
            {
                progressCallback(logMessage);
            }
        }

        /// <summary>
        /// Fix for bug "AM2390-8497 #M1EFULL - Excessive Database I/O": Trim all fields with datatypes of ntext, text, nchar, char, nvarchar, varchar as they are often right\left padded on the varchar\nvarchar when compared to AssetIdentityData.varchar which is trimmed when brought into memory
        /// </summary>
        /// <param name="fieldType">Datatype of the field being trimmed</param>
        /// <param name="valueToTrim">The value that needs trimming</param>
        /// <returns>Trimmed value</returns>
        public static string TrimDataTypes(Type fieldType, string valueToTrim)
        {
            return fieldType != null && fieldType.Name != null && TrimmableTypeNames.Contains(fieldType.Name.ToLowerInvariant()) ? valueToTrim.TrimEnd('\0', '\r', '\n') : valueToTrim;
        }

        public static void SetIfNotNullOrWhitespace(string value, DataRow dr, string field)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                dr[field] = value;
            }
        }

        /// <summary>
        /// Truncates a string value to a specified maximum length.
        /// </summary>
        /// <param name="value">The string to truncate.</param>
        /// <param name="maxLength">The maximum allowed length of the string.</param>
        /// <param name="result">The truncated string if truncation occurred; otherwise, the original string.</param>
        /// <returns>True if the string was truncated; otherwise, false.</returns>
        public static bool Truncate(string value, int maxLength, out string result)
        {
            if (string.IsNullOrEmpty(value) || value.Length <= maxLength)
            {
                result = value;
                return false;
            }

            result = value.Substring(0, maxLength);
            return true;
        }
    }
}
