/*
 * Static string helpers that each stand alone: bash escaping, key/value lookup in lines of text,
 * cleanup of placeholder text, brackets and invalid file name characters, normalization of
 * LDAP-style paths and DNS names, Windows version extraction, numeric and Guid checks, and Base64
 * conversion. The LDAP helpers chain together: GetDnsDomainFromAdsiPath runs FixAdsiPath first,
 * and its output reverses ConvertDnsToAdsi. No state is shared except the compiled Windows regex.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Ralvorix.Service.Utilities.Strings;

public static class StringHelpers
{
    /// <summary>
    /// Case-sensitive pattern with a 200 ms timeout; a slower match throws
    /// RegexMatchTimeoutException. The first alternative matches a dotted number such as the
    /// version in the trailing example.
    /// </summary>
    private static readonly Regex WindowsMatchPattern = new Regex(@"\d{1,4}(\.\d+)*|((?:-)client(ent.case?|)-?[^ -]{0,6}|(?:-)ultimate-?|(?:-)professional-?|(?: )pro(?:fessional)?|(?:-)core(?:ntdevice)-?|(?: )vista|(?:-)(xp|x|) ?home ?(edition)?(-)?|(?:-(xp|x|)(p|)-)|(?: )(xp|x)|(?:-)hpc)", // "6.0.6002.18005"
        RegexOptions.Compiled, TimeSpan.FromMilliseconds(200));

    public static string EscapeBashString(this string s)
    {
        var sb = new StringBuilder();
        foreach (var c in s)
        {
            // Only these four characters are escaped, which fits text placed inside double quotes
            // in bash.
            if (c is '"' or '$' or '\\' or '`')
            {
                // Example: a$b becomes a\$b.
                sb.Append('\\');
            }

            sb.Append(c);
        }

        return sb.ToString();
    }

    public static string FindValue(this IEnumerable<string> list, string key, char delim = ':',
        int numberOfMatchesToSkip = 0, bool skipFirstLine = false)
    {
        // The key text goes into the pattern as is, without escaping. Example: key "Name" with ':'
        // gives Name\s*: and the line "Host Name : srv1" yields "srv1". The match is not anchored,
        // so it can start anywhere in a line.
        var regex = new Regex(key.TrimEnd(delim) + @"\s*" + delim, RegexOptions.IgnoreCase,
            TimeSpan.FromMilliseconds(200));
        foreach (var item in list)
        {
            if (skipFirstLine)
            {
                // Only the first item is skipped, whether or not it matches.
                skipFirstLine = false;
                continue;
            }

            var regexMatch = regex.Match(item);
            if (regexMatch.Success)
            {
                try
                {
                    if (numberOfMatchesToSkip > 0)
                    {
                        // Each matching line uses up one skip, so with a value of 1 the second
                        // matching line is returned.
                        numberOfMatchesToSkip--;
                        continue;
                    }

                    return item.Substring(regexMatch.Index + regexMatch.Length).Trim();
                }
                catch
                {
                    continue;
                }
            }
        }

        // Returned when no line matches or every match was skipped.
        return string.Empty;
    }

    public static string RemoveJunk(this string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }

        text = text.Replace("Please Wait...", string.Empty);
        text = text.Replace("Loading...", string.Empty);
        // Replace is ordinal and case-sensitive and works on substrings, so "Null" and "None" are
        // also removed from inside longer words.
        text = text.Replace("Null", string.Empty);
        text = text.Replace("None", string.Empty);
        text = text.Replace("To Be Filled By O.E.M.", string.Empty);
        text = text.Replace("Computer manufacturers", string.Empty);
        text = text.Replace("{00000000-0000-0000-0000-000000000000}", string.Empty);
        text = text.Replace("Not Specified", string.Empty);
        // Collapses runs of spaces left by the removals, e.g. "A  B" becomes "A B".
        while (text.Contains("  "))
        {
            text = text.Replace("  ", " ");
        }

        return text.Trim();
    }

    //removes weird things in os string.
    public static string RemoveBrackets(string? input)
    {
        input = input?.Trim();
        if (string.IsNullOrWhiteSpace(input))
        {
            // Whitespace-only input has already been trimmed to empty here; null stays null.
            return input;
        }

        // Only the first and last characters are checked, not whether they pair with each other.
        // Example: "[(Windows)]" becomes "Windows", and "()" becomes empty, which stops the loop.
        while ((input.StartsWith("(") && input.EndsWith(")")) || (input.StartsWith("[") && input.EndsWith("]")) ||
               (input.StartsWith("{") && input.EndsWith("}")))
        {
            input = input.Substring(1, input.Length - 2).Trim();
        }

        return input;
    }

    public static string FixAdsiPath(string? adsi)
    {
        if (adsi == null)
        {
            return string.Empty;
        }

        adsi = adsi.ToLowerInvariant();
        adsi = adsi.Replace("\\", "/");
        adsi = adsi.Replace("//", "/");
        adsi = adsi.Replace("///", "/");
        adsi = adsi.Replace("////", "/");
        adsi = adsi.Replace("///", "//");
        adsi = adsi.Replace("ldap:/", "ldap://");
        adsi = adsi.Replace("ldap/", "ldap://");
        // This pair also turns any "::" already in the input into "://".
        adsi = adsi.Replace("://", "::");
        adsi = adsi.Replace("::", "://");
        return adsi.Trim();
    }

    public static string GetDnsDomainFromAdsiPath(string adsiPath)
    {
        adsiPath = FixAdsiPath(adsiPath);
        var i = adsiPath.IndexOf("dc=", StringComparison.OrdinalIgnoreCase);
        if (i < 0)
        {
            // Without "dc=", the normalized path is returned rather than a domain.
            return adsiPath;
        }

        adsiPath = adsiPath.Substring(i + 3).Trim();
        return adsiPath.Replace("/", ".");
    }

    public static string ConvertDnsToAdsi(string dnsName)
    {
        return string.IsNullOrWhiteSpace(dnsName) ? string.Empty : $"ldap://dc={dnsName.Replace(".", "/")}";
    }

    public static string GetWindowsOsCode(string osVersion)
    {
        if (string.IsNullOrWhiteSpace(osVersion))
        {
            return string.Empty;
        }

        // The "windows"/"microsoft" check ignores case, but the regex does not.
        if ((!osVersion.ToLowerInvariant().Contains("windows") &&
             !osVersion.ToLowerInvariant().Contains("microsoft")) || !WindowsMatchPattern.IsMatch(osVersion))
        {
            return string.Empty;
        }

        // Returns the leftmost match. Example: "Microsoft Windows 10 Pro" gives "10", because the
        // " pro" alternative is lowercase only.
        var match = WindowsMatchPattern.Match(osVersion);
        var matchValue = match.Value;
        return matchValue;
    }

    /// <summary>
    /// Replaces the first occurrence of a specified text within a source string with another text.
    /// </summary>
    /// <param name="text">The source string to modify.</param>
    /// <param name="search">The text within the source string to replace.</param>
    /// <param name="replace">The text to replace the search string with.</param>
    /// <returns>A modified string of the source string where the first instance of the search parameter has been replaced with the replace parameter.</returns>
    public static string ReplaceFirstOccurrence(string text, string search, string replace)
    {
        // Determines the position of the first instance of the search text within the source text.
        var startIndex = text.IndexOf(search, StringComparison.Ordinal);

        // If we find the search text in the source string we then find the remainder of the string that comes
        // after the search text and concatenate this to the replace text and return a modified string
        if (startIndex >= 0)
        {
            // Comparison is ordinal. An empty search finds index 0, so replace is prepended.
            // Example: ("a-b-c", "-", "+") gives "a+b-c".
            return text.Substring(0, startIndex) + replace + text.Substring(startIndex + search.Length);
        }

        return text;
    }

    public static bool IsNumeric(string input)
    {
        // NumberStyles.Any accepts currency symbols, thousands separators, parentheses and
        // exponents, so "(1,000)" counts as numeric. Null gives false.
        return double.TryParse(input, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out _);
    }

    public static string AddSignToInputValue(object input)
    {
        if (!double.TryParse(input.ToString(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out var num))
        {
            return input.ToString();
        }

        // Zero counts as non-negative: 5 gives "+5" and 0 gives "+0". The sign is added to input's
        // own text, not to the parsed number. A null input throws.
        return num >= 0 ? $"+{input}" : input.ToString();
    }

    public static bool CompareToGuid(string a, Guid b)
    {
        // Throws FormatException for text that is not a Guid and ArgumentNullException for null.
        var aGuid = new Guid(a);
        return aGuid.Equals(b);
    }

    public static StringBuilder RemoveSpecificCharFromStringIfIsLastChar(StringBuilder batchedMessage,
        string charToRemove)
    {
        var messageString = batchedMessage.ToString();
        if (messageString.EndsWith(charToRemove))
        {
            // Removes exactly one character, so a charToRemove longer than one character only
            // loses its last character. The caller's builder is left unchanged.
            messageString = messageString.Remove(messageString.Length - 1);
        }

        return new StringBuilder(messageString);
    }

    public static string DecodeBase64String(string base64Encoded)
    {
        var data = Convert.FromBase64String(base64Encoded);
        // ASCII decoding turns bytes above 127 into '?', so text encoded with UTF-8 does not
        // round-trip through these two methods.
        return Encoding.ASCII.GetString(data);
    }

    public static string EncodeBase64String(string text, Encoding encoding)
    {
        return Convert.ToBase64String(encoding.GetBytes(text));
    }

    public static string EncodeSensitiveJsonString(string jsonString)
    {
        // A new instance is created for each call and disposed on return.
        using var encryption = new Encryption.DataEncryption();
        return encryption.Encrypt(jsonString);
    }

    public static string StripDcNameFromDns(string? dns)
    {
        if (string.IsNullOrWhiteSpace(dns))
        {
            return dns;
        }

        // Example: "dc01.corp.local" gives "corp.local". With no dot, IndexOf returns -1, so the
        // index is 0 and the input comes back unchanged. With "host.", the result is empty.
        var firstIndice = dns.IndexOf('.') + 1;
        if (firstIndice is 0 || firstIndice > dns.Length)
        {
            return dns;
        }

        return dns.Substring(firstIndice);
    }

    public static bool ContainsWithStringComparison(string source, string toContain,
        StringComparison stringComparison)
    {
        // An empty toContain gives index 0, so the result is true.
        return source.IndexOf(toContain, stringComparison) != -1;
    }

    public static string ReplaceInvalidPathChars(string inputString)
    {
        if (string.IsNullOrWhiteSpace(inputString))
        {
            return string.Empty;
        }

        // The invalid-name set depends on the platform. On Windows it includes both slashes, so
        // path separators are removed as well.
        foreach (var invalidChar in Path.GetInvalidFileNameChars())
        {
            inputString = inputString.Replace(invalidChar.ToString(), string.Empty);
        }

        return inputString;
    }

    public static string RemoveInvisibleChars(this string inputString)
    {
        // Tab, carriage return and line feed are control characters, so they are removed too.
        return new string(inputString.Where(c => !char.IsControl(c)).ToArray());
    }
}
