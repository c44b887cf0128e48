/*
 * Prepares strings for use in XML and maps XML child elements onto object properties.
 * PrepareXmlValue trims the text, strips disallowed characters only when any are found, then
 * entity-encodes it. DeserializeXml creates T and sets each writable public property whose name
 * matches a child element (ignoring case) from that child's value attribute, converted by
 * GetNodeValue.
 */
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Service.Utilities.Xml;

public static class XmlUtils
{
    public static string PrepareXmlValue(this string text)
    {
        var result = text;
        // Null or whitespace-only input returns an empty string.
        if (string.IsNullOrWhiteSpace(result)) return string.Empty;

        result = result.Trim();
        // The check runs first, so the regex runs only when at least one disallowed character is
        // present.
        if (!CheckValidXmlChars(result)) result = RemoveHexadecimals(result);

        result = EncodeXml(result);
        return result;
    }

    public static string RemoveHexadecimals(string value)
    {
        // Keeps tab, LF, CR and the XML 1.0 character ranges within the Basic Multilingual Plane.
        // It removes other control characters, U+FFFE, U+FFFF and all surrogates, so characters
        // written as surrogate pairs, such as emoji, are dropped. A match running past 200 ms
        // throws RegexMatchTimeoutException.
        return Regex.Replace(value, "[^\\u0009\\u000A\\u000D\\u0020-\\uD7FF\\uE000-\\uFFFD]", string.Empty,
            RegexOptions.None, TimeSpan.FromMilliseconds(200.0));
    }

    /// <summary>
    /// Encodes only &amp;, &lt;, &gt; and the double quote; apostrophes pass through unchanged. For
    /// example, a&lt;b&amp;"c" becomes a&amp;lt;b&amp;amp;&amp;quot;c&amp;quot;. Text that is
    /// already encoded is encoded again, so &amp;amp; becomes &amp;amp;amp;.
    /// </summary>
    public static string EncodeXml(string value)
    {
        var str1 = string.Empty;
        foreach (var ch in value)
            switch (ch)
            {
                case '&':
                    str1 += "&amp;";
                    break;
                case '<':
                    str1 += "&lt;";
                    break;
                case '>':
                    str1 += "&gt;";
                    break;
                case '"':
                    str1 += "&quot;";
                    break;
                default:
                    str1 += ch;
                    break;
            }

        return str1;
    }

    public static bool CheckValidXmlChars(string result)
    {
        // XmlConvert.IsXmlChar rejects every surrogate char, so a single surrogate pair sends the
        // text through RemoveHexadecimals.
        return result.All(XmlConvert.IsXmlChar);
    }

    public static T? ExtractXmlToObject<T>(XmlNode node)
    {
        return DeserializeXml<T>(node);
    }

    public static T DeserializeXml<T>(XmlNode xml)
    {
        // T needs a public parameterless constructor.
        var instance = (T)Activator.CreateInstance(typeof(T));
        foreach (XmlNode childNode in xml.ChildNodes)
        {
            var property = typeof(T).GetProperty(childNode.Name,
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            // Children with no value attribute are skipped. Conversion or assignment errors are
            // swallowed below, so that property keeps its default.
            if (property != null && property.CanWrite)
                if (childNode.Attributes?["value"] != null)
                {
                    // Nullable types are unwrapped so an int? property is converted as int.
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    try
                    {
                        var obj = GetNodeValue(type, childNode);
                        property.SetValue(instance, obj);
                    }
                    catch (Exception)
                    {
                    }
                }
        }

        return instance;
    }

    /// <summary>
    /// Converts the text in order: enum from an integer, then bool for any type other than string,
    /// then int, then an invariant-culture ChangeType. For example, "42" for a double gives 42.0,
    /// "1.5" gives 1.5 under any culture, and an enum name such as "Red" makes int.Parse throw.
    /// </summary>
    private static object? GetNodeValue(Type type, XmlNode node)
    {
        object? obj;
        var text = node.Attributes?["value"]?.Value;
        if (text == null || string.IsNullOrWhiteSpace(text))
        {
            // A blank value gives boxed 0 for enums and null for every other type.
            obj = type.IsEnum ? (object)0 : null;
            return obj;
        }

        if (type.IsEnum)
        {
            obj = Enum.ToObject(type, int.Parse(text));
        }
        else
        {
            if (type != typeof(string) && bool.TryParse(text, out var result))
                obj = result;
            else if (int.TryParse(text, out var result2))
                obj = Convert.ChangeType(result2, type);
            else
                obj = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        return obj;
    }

    public static string CleanInvalidXmlChars(string text)
    {
        // Removes control characters 0 to 31 except tab (9), LF (10) and CR (13), plus U+FFFF.
        // Unlike RemoveHexadecimals, it keeps surrogates and U+FFFE.
        for (var index = 0; index <= 31; ++index)
            if (index != 9 && index != 10 && index != 13)
                text = text.Replace(((char)index).ToString(CultureInfo.InvariantCulture), string.Empty);
        text = text.Replace(((char)ushort.MaxValue).ToString(CultureInfo.InvariantCulture), string.Empty);
        return text;
    }
}
