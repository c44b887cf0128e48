/*
 * Static string helpers: substring, case and search functions that mostly treat null as empty,
 * SecureString conversion, version comparison, file-name cleanup, pattern matching, root-attribute
 * XML-to-JSON and reading compressed text. CleanSoftwareName removes a version from a software
 * name. The only shared state is a static list of type names that TrimDataTypes checks before
 * stripping trailing NUL, CR and LF. CleanSoftwareName reports progress through SendFeedback,
 * which hands each message to the caller's callback or, when none is given, logs it as a warning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.ELinq;
using Newtonsoft.Json;

namespace Ralvorix.Service.Utilities.Strings;

public static class MyStrings
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly List<string> trimmableTypeNames;

    static MyStrings()
    {
        // Entries are compared with lower-cased Type.Name values in TrimDataTypes, so only
        // lower-case entries can match.
        List<string> list = new()
        {
            em.arv(815499954),
            em.arv(815499940),
            em.arv(815499927),
            em.arv(815499930),
            em.arv(815499918),
            em.arv(815499637)
        };
        trimmableTypeNames = list;
    }

    public static bool IsNumeric(string input)
    {
        // Parses with the current culture's number rules; null or empty input gives false.
        return double.TryParse(input, out _);
    }

    public static string SecureStringToString(this SecureString? value)
    {
        if (value == null)
        {
            return null;
        }
        var intPtr = IntPtr.Zero;
        try
        {
            // The string is copied to an unmanaged Unicode buffer and read into a managed string;
            // the buffer is then zeroed and freed in finally.
            return Marshal.PtrToStringUni(intPtr = Marshal.SecureStringToGlobalAllocUnicode(value));
        }
        finally
        {
            Marshal.ZeroFreeGlobalAllocUnicode(intPtr);
        }
    }

    public static SecureString StringToSecureString(this string value)
    {
        if (value == null)
        {
            // Null becomes an empty SecureString rather than null, unlike SecureStringToString.
            value = string.Empty;
        }

        SecureString secureString = new ();
        for (int i = 0; i < value.Length; i++)
        {
            char c = value[i];
            secureString.AppendChar(c);
        }

        return secureString;
    }

    public static bool IsDBNull(object o)
    {
        return o == DBNull.Value;
    }

    public static int CompareVersions(string strA, string strB)
    {
        // Commas are read as dots, so "1,2" equals "1.2". Version needs two to four numeric parts
        // and throws otherwise, and unset parts compare lower, so "1.2" is below "1.2.0".
        var version = new Version(strA.Replace(',', '.'));
        var version2 = new Version(strB.Replace(',', '.'));
        return version.CompareTo(version2);
    }

    public static int Val(string input)
    {
        StringBuilder stringBuilder = new ();
        // All pattern matches in the trimmed input are concatenated before parsing; a failed or
        // overflowing parse gives 0, and null input throws.
        foreach (Match match in Regex.Matches(input.Trim(), em.arv(815499641), RegexOptions.None, TimeSpan.FromMilliseconds(100.0)))
        {
            stringBuilder.Append(match.ToString());
        }

        if (!int.TryParse(stringBuilder.ToString(), out var result))
        {
            return 0;
        }
        return result;
    }

    public static string Left(this string? input, int length)
    {
        if (input == null)
        {
            input = string.Empty;
        }
        // Null counts as empty and a negative length throws; e.g. Left("abcdef", 2) gives "ab",
        // and a length past the end returns the whole string.
        if (length < 0)
        {
            throw new ArgumentOutOfRangeException(em.arv(815499628), em.arv(815499603));
        }
        if (length == 0 || input.Length == 0)
        {
            return string.Empty;
        }
        if (input.Length > length)
        {
            return input.Substring(0, length);
        }
        return input;
    }

    public static string Right(this string? input, int length)
    {
        if (input == null)
        {
            input = string.Empty;
        }
        // Same rules as Left, taking the end: Right("abcdef", 2) gives "ef".
        if (length < 0)
        {
            throw new ArgumentOutOfRangeException(em.arv(815499578), em.arv(815499603));
        }
        if (length == 0 || input.Length == 0)
        {
            return string.Empty;
        }
        if (input.Length >= length)
        {
            return input.Substring(input.Length - length, length);
        }
        return input;
    }

    public static string Mid(string? input, int startIndex, int length)
    {
        string text = string.Empty;
        if (input == null || input.Length <= 0 || startIndex >= input.Length)
        {
            return text;
        }
        // Length is clamped to the end, so Mid("abcdef", 4, 10) gives "ef"; a negative startIndex
        // or length still reaches Substring and throws.
        if (startIndex + length > input.Length)
        {
            length = input.Length - startIndex;
        }
        text = input.Substring(startIndex, length);
        return text;
    }

    public static string Mid(string? input, int startIndex)
    {
        if (input == null || input.Length <= 0 || startIndex >= input.Length)
        {
            return string.Empty;
        }
        return input[startIndex..];
    }

    public static int Len(string? text)
    {
        return text?.Length ?? 0;
    }

    public static string UCase(string? input)
    {
        if (input != null)
        {
            return (input).ToUpperInvariant();
        }
        return string.Empty;
    }

    public static string UCaseFirst(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return string.Empty;
        }
        char[] array = s.ToCharArray();
        // char.ToUpper uses the current culture, unlike the invariant UCase, and only the first
        // char changes.
        array[0] = char.ToUpper(array[0]);
        return new string(array);
    }

    public static string LCase(this string? input)
    {
        if (input != null)
        {
            return input.ToLowerInvariant();
        }
        return string.Empty;
    }

    public static string Trim(object input)
    {
        if (input != null)
        {
            return input.ToString().Trim();
        }

        return string.Empty;
    }

    public static int InStr(string str, string searchFor)
    {
        // Ordinal, zero-based search returning -1 when absent; a null str throws.
        return str.IndexOf(searchFor, 0, StringComparison.Ordinal);
    }

    public static char Chr(int i)
    {
        // The cast keeps only the low 16 bits of i.
        return (char)i;
    }

    public static string Replace(string str, string search, string replaceBy)
    {
        if (!string.IsNullOrEmpty(str))
        {
            // string.Replace throws for a null or empty search; a null or empty str is returned as
            // is.
            return str.Replace(search, replaceBy);
        }

        return str;
    }

    public static short Asc(string input)
    {
        // Returns only the first byte of the input in Encoding.Default, so a multi-byte character
        // yields its lead byte; empty input throws.
        return Encoding.Default.GetBytes(input)[0];
    }

    public static string VbLf()
    {
        return em.arv(815506593);
    }

    public static string VbCr()
    {
        return em.arv(815499553);
    }

    public static string VbCrLf()
    {
        return em.arv(815506601);
    }

    public static string VbTab()
    {
        return em.arv(815499561);
    }

    public static string ReplaceFirst(string? text, string search, string replace)
    {
        if (text == null)
        {
            text = string.Empty;
        }

        // Only the first ordinal match is replaced, e.g. ("a-b-c", "-", "+") gives "a+b-c"; an
        // empty search matches at 0, so replace is prepended.
        int num = text.IndexOf(search, StringComparison.Ordinal);
        if (num < 0)
        {
            return text;
        }
            
        return text.AsSpan(0, num).ToString() + replace + text.AsSpan(num + search.Length).ToString();
    }

    public static string ReplaceFirst(string? text, string search, string replace, StringComparison r)
    {
        if (text == null)
        {
            text = string.Empty;
        }

        int num = text.IndexOf(search, r);
        if (num < 0)
        {
            return text;
        }
            
        return text.AsSpan(0, num).ToString() + replace + text.AsSpan(num + search.Length).ToString();
    }

    public static string XMLDecode(string text)
    {
        // Decodes _xHHHH_ escapes as written by XmlConvert.EncodeName, e.g. "a_x0020_b" becomes "a
        // b".
        return XmlConvert.DecodeName(text);
    }

    public static string FixFilename(string name)
    {
        string[] array;
        // Removes each character of this set, then every control character below 32.
        string text = em.arv(815499537);
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            name = name.Replace(c.ToString(), string.Empty);
        }
        for (char c2 = '\0'; c2 < 32; c2 = (char)((ushort)c2 + 1))
        {
            name = name.Replace(c2.ToString(), string.Empty);
        }
        int num = name.Length - 1;
        // Trailing dots and spaces are dropped, so "report. . " becomes "report".
        while (num >= 0 && (name[num] == '.' || name[num] == ' '))
        {
            num--;
        }
            
        name = name[..(num + 1)];
        string[] array2 = new string[22]
        {
            em.arv(815499521),
            em.arv(815499767),
            em.arv(815499773),
            em.arv(815499747),
            em.arv(815499753),
            em.arv(815499740),
            em.arv(815499715),
            em.arv(815499702),
            em.arv(815499709),
            em.arv(815499680),
            em.arv(815499671),
            em.arv(815499674),
            em.arv(815499649),
            em.arv(815499380),
            em.arv(815499387),
            em.arv(815499374),
            em.arv(815499349),
            em.arv(815499352),
            em.arv(815499343),
            em.arv(815499314),
            em.arv(815499321),
            em.arv(815499308)
        };
        string text2 = name.ToUpperInvariant();
        array = array2;
        // A name equal to one of the 22 entries, or starting with one followed by
        // em.arv(815512457), ignoring case, becomes empty.
        foreach (string text3 in array)
        {
            if (!(text2 == text3) && !text2.StartsWith(text3 + em.arv(815512457)))
            {
                continue;
            }

            name = string.Empty;
            break;
        }
        return name;
    }
    public static bool Like(string? toSearch, string? toFind)
    {
        // toFind is rewritten into a regex. Matches of the inner pattern become em.arv(815499500)
        // plus the match minus its first char, and '_' becomes any single char. em.arv(815499502)
        // becomes em.arv(815499478), and the whole is wrapped in em.arv(815499283) and
        // em.arv(815499487). A null toFind or toSearch throws.
        var regex = new Regex(em.arv(815499283) + new Regex(em.arv(815499288), RegexOptions.None, TimeSpan.FromMilliseconds(200.0)).Replace(toFind, (Match m) => em.arv(815499500) + m.Value[1..]).Replace('_', '.').Replace(em.arv(815499502), em.arv(815499478)) + em.arv(815499487), RegexOptions.Singleline, TimeSpan.FromMilliseconds(200.0));
        return regex.IsMatch(toSearch);
    }

    public static string Coalesce(params string[] inputs)
    {
        if (inputs.IsNullOrEmpty())
        {
            return string.Empty;
        }

        // Returns the first entry with non-whitespace text, so Coalesce(null, " ", "a", "b") gives
        // "a"; empty when none has any.
        for (int i = 0; i < inputs.Length; i++)
        {
            if (!string.IsNullOrWhiteSpace(inputs[i]))
            {
                return inputs[i];
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Reads back text that ZippingUtils.Zip wrote: GZip data followed by a 4-byte length trailer.
    /// </summary>
    public static string DecodeCompressedStream(Stream stream)
    {
        using var memory = new MemoryStream();
        stream.CopyTo(memory);
        var zipped = memory.ToArray();
        // The whole stream is read from its current position, and the last four bytes are cut off
        // before decompressing; the result is decoded as UTF-8.
        return Encoding.UTF8.GetString(Zipping.ZippingUtils.Decompress(zipped.Take(zipped.Length - 4).ToArray()));
    }

    public static string Coalesce(this IEnumerable<string> inputs)
    {
        // A null sequence passes a null array on to the params overload.
        return Coalesce(inputs?.ToArray());
    }

    public static string CleanSoftwareName(string softwareName, string softwareVersion, Action<string>? progressCallback = null)
    {
        // The inputs are always reported first, so without a callback every call writes a warning.
        SendFeedback($"{em.arv(815499460)}{softwareName}{em.arv(815499431)}{softwareVersion}{em.arv(815512141)}", progressCallback);
        if (string.IsNullOrWhiteSpace(softwareName)) { return softwareName; }
        // When the version matches both patterns, a name ending in the full version loses it plus
        // one trailing separator char, if any; otherwise the version's last segment is dropped.
        if (!string.IsNullOrWhiteSpace(softwareVersion) && Regex.IsMatch(softwareVersion, em.arv(815499422), RegexOptions.None, TimeSpan.FromMilliseconds(100.0)) && Regex.IsMatch(softwareVersion, em.arv(815499406), RegexOptions.None, TimeSpan.FromMilliseconds(100.0)))
        {
            var trimmedName = softwareName.Trim();
            if (trimmedName.EndsWith(softwareVersion) && trimmedName.Length > softwareVersion.Length)
            {
                var cut = trimmedName.Substring(0, trimmedName.Length - softwareVersion.Length);
                return (char.IsLetterOrDigit(cut[^1]) ? cut : cut[..^1]).Trim();
            }
            softwareVersion = softwareVersion.Substring(0, softwareVersion.LastIndexOf(em.arv(815503628)));
        }
        bool parsed = Version.TryParse(softwareVersion, out Version version);
        if (string.IsNullOrWhiteSpace(softwareName) || string.IsNullOrWhiteSpace(softwareVersion) || !parsed)
        {
            SendFeedback(!parsed ? em.arv(815499051) : em.arv(815499118), progressCallback);
            return softwareName;
        }
        var name = softwareName.Trim();
        // Counts the parts Version.TryParse filled; unset parts are -1, so this is 2 to 4.
        var numbers = (version.Major > -1 ? 1 : 0) + (version.Minor > -1 ? 1 : 0) + (version.Build > -1 ? 1 : 0) + (version.Revision > -1 ? 1 : 0);
        for (var i = numbers; i > 1; i--)
        {
            var searchString = version.ToString(i);
            if (name.EndsWith(searchString) && name.Length > searchString.Length)
            {
                name = name.Substring(0, name.Length - searchString.Length);
                break;
            }
        }
        // The full version text is also removed if it is still at the end, e.g. "2.05", which
        // Version.ToString writes as "2.5".
        if (name.EndsWith(softwareVersion) && name.Length > softwareVersion.Length)
        {
            name = name.Substring(0, name.Length - softwareVersion.Length);
        }
        name = name.Trim(' ', '-');
        // Drops the last two characters when the name ends with em.arv(815499245), ignoring case.
        name = (name.EndsWith(em.arv(815499245), StringComparison.InvariantCultureIgnoreCase) ? name.Substring(0, name.Length - 2) : name);
        if (string.IsNullOrWhiteSpace(name))
        {
            // An empty result is reported but still returned.
            SendFeedback(em.arv(815499218), progressCallback);
        }
        return name;
    }

    private static void SendFeedback(string s, Action<string> progressCallback)
    {
        // Without a callback the message goes to the SOFTWARE log section as a warning.
        if (progressCallback == null)
        {
            Logger.LogSection(LogSection.SOFTWARE, LogLevel.Warning, s);
        }
        else
        {
            progressCallback(s);
        }
    }

    public static string XmlToJson(string xml)
    {
        if (string.IsNullOrWhiteSpace(xml))
        {
            return string.Empty;
        }
        StringBuilder stringBuilder = new ();
        XmlDocument xmlDocument = new ();
        // LoadXml throws on malformed text, and a document without a root element fails at
        // DocumentElement.
        xmlDocument.LoadXml(xml);
        // Only attributes of the root element are converted; values are JSON-escaped and lose
        // trailing NUL, CR and LF.
        foreach (XmlAttribute attribute in xmlDocument.DocumentElement!.Attributes)
        {
            stringBuilder.Append($"{em.arv(815508558)}{attribute.Name}{em.arv(815499162)}{JsonConvert.SerializeObject(attribute.Value?.TrimEnd('\0', '\r', '\n'))}{em.arv(815508773)}");
        }

        // The final character appended after the last attribute is removed before wrapping; an
        // element with no attributes gives just the wrapping text.
        if (stringBuilder.Length > 0)
        {
            stringBuilder.Remove(stringBuilder.Length - 1, 1);
        }
        return em.arv(815499139) + stringBuilder + em.arv(815499147);
    }

    public static string TrimDataTypes(Type fieldType, string valueToTrim)
    {
        // Matching types get trailing NUL, CR and LF stripped, and a null valueToTrim then throws;
        // other types return the value unchanged.
        if (fieldType != null && fieldType.Name != null && trimmableTypeNames.Contains(fieldType.Name.ToLowerInvariant()))
        {
            return valueToTrim.TrimEnd('\0', '\r', '\n');
        }

        return valueToTrim;
    }

    public static void SetIfNotNullOrWhitespace(string value, DataRow dr, string field)
    {
        // Null or whitespace leaves the row's current value untouched; a field not in the row's
        // table makes the indexer throw.
        if (!string.IsNullOrWhiteSpace(value))
        {
            dr[field] = value;
        }
    }
}
