using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Ralvorix.Service.Utilities.Strings;

public static class StringExtensions
{
    /// <summary>
    /// A shortened version of the trim() method which checks for null values.
    /// </summary>
    /// <param name="value"></param>
    /// <returns>the contents of the string with whitespace removed.</returns>
    /// <returns>empty string if null is the input value.</returns>
    public static string Trim(this string? value)
    {
        // Null input yields an empty string, so callers never get null back from this overload.
        var stringValue = value?.Trim();
        return stringValue ?? string.Empty;
    }

    /// <summary>
    /// A shortened version of the IsNullOrWhiteSpace() method which checks if a string
    /// is null or whitespace and returns true if it is not.
    /// </summary>
    /// <param name="value"></param>
    /// <returns>true if the string is not null or empty.</returns>
    public static bool HasValue(this string? value)
    {
        // Whitespace-only strings count as having no value, e.g. "  " gives false.
        return !string.IsNullOrWhiteSpace(value);
    }

    /// <summary>
    /// Convert string in XML format according to the W3C XSL recommendations.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string XMLEncode(this string? value)
    {
        // Characters not valid in an XML name are escaped as _xHHHH_ sequences; null becomes empty
        // rather than throwing.
        return value == null ? string.Empty : XmlConvert.EncodeName(value);
    }

    /// <summary>
    /// De-Convert string to normal string.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string XMLDecode(this string? value)
    {
        return value == null ? string.Empty : XmlConvert.DecodeName(value);
    }

    /// <summary>
    /// Capitalizes the first letter in a sentence.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string UpperFirst(this string value)
    {
        if (value.Length == 0)
        {
            return value;
        }

        var firstChar = value.Substring(0, 1);
        // Everything after the first character is lowered, so "hELLO" becomes "Hello".
        return value.ToLower().Remove(0, 1).Insert(0, firstChar.ToUpper());
    }

    /// <summary>
    /// String.Contains() where comparison is case-insensitive.
    /// </summary>
    /// <param name="text"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool CaseInsensitiveContains(this string? text, string value)
    {
        if (text == null)
        {
            return false;
        }

        // A null text is treated as no match, but a null value still throws inside IndexOf.
        return text.IndexOf(value, StringComparison.InvariantCultureIgnoreCase) >= 0;
    }

    /// <summary>
    /// String.Equals() where comparison is case-insensitive.
    /// </summary>
    /// <param name="text"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool CaseInsensitiveEquals(this string? text, string? value)
    {
        return string.Equals(text, value, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// String.Equals() where comparison is case-insensitive.
    /// </summary>
    /// <param name="text"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool CaseInsensitiveEqualsAny(this string? text, params string?[] values)
    {
        // An empty values array gives false; a null entry matches only a null text.
        return values.Any(value => CaseInsensitiveEquals(text, value));
    }

    /// <summary>
    /// String.StartsWith() where comparison is case-insensitive.
    /// </summary>
    /// <param name="text"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool CaseInsensitiveStartsWith(this string? text, string value)
    {
        // Null text gives false instead of throwing.
        return text?.StartsWith(value, StringComparison.InvariantCultureIgnoreCase) ?? false;
    }

    /// <summary>
    /// String.EndsWith() where comparison is case-insensitive.
    /// </summary>
    /// <param name="text"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool CaseInsensitiveEndsWith(this string? text, string value)
    {
        return text?.EndsWith(value, StringComparison.InvariantCultureIgnoreCase) ?? false;
    }

    public static int GetPortFromUrl(this string? url)
    {
        // Blank input and unparsable URLs both return 0, so 0 means no port could be read.
        if (string.IsNullOrWhiteSpace(url))
        {
            return default;
        }

        try
        {
            var uri = new Uri(url);
            // When the URL has no explicit port, Uri supplies the scheme default, e.g. 443 for
            // https.
            return uri.Port;
        }
        catch
        {
            return default;
        }
    }

    /// <summary>
    /// Gets all the indexes of a certain word in a sentance and puts it into an array
    /// </summary>
    /// <param name="str"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static List<int> AllIndexesOf(this string str, string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentException(nameof(value), "the string to find may not be empty");
        }

        var indexes = new List<int>();
        for (var index = 0; ;)
        {
            // This search is culture-sensitive, not ordinal.
            index = str.IndexOf(value, index);
            if (index == -1) return indexes;
            indexes.Add(index);
            // Skipping past the whole match means overlapping hits are not reported: "aaaa" with
            // "aa" gives [0, 2].
            index += value.Length;
        }
    }

    public static List<string> SplitAt(this string source, List<int> index)
    {
        // Duplicates are removed and indexes sorted, so the pieces come out in order; an index
        // past the string length throws.
        index = index.Distinct().OrderBy(x => x).ToList();
        var output = new List<string>();

        var currIndex = 0;
        for (var i = 0; i < index.Count; i++)
        {
            // Each piece runs from the previous cut up to this one, so "abcdef" cut at [2, 4]
            // gives "ab", "cd", "ef".
            output.Add(source.Substring(currIndex, index[i] - currIndex));
            currIndex = index[i];
        }

        output.Add(source.Substring(currIndex));

        return output;
    }

    public static string ToStringNullChecked(this object obj)
    {
        return obj == null ? string.Empty : obj.ToString();
    }
}
