using Ralvorix.Service.Utilities.Strings;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;

namespace Ralvorix.Service.Utilities.Xml
{
    public static class XmlUtils
    {
        /// <summary>
        /// Empty or whitespace-only text becomes an empty string. Other text is trimmed, then
        /// cleaned of hex tokens only if it holds invalid characters, then encoded.
        /// </summary>
        public static string PrepareXmlValue(string text)
        {
            var resultText = text;

            if (String.IsNullOrWhiteSpace(resultText))
                return String.Empty;

            resultText = resultText.Trim();
            // When only hex tokens are removed, other invalid characters are still left in the
            // text.
            if (!CheckValidXmlChars(resultText))
            {
                resultText = RemoveHexadecimals(resultText);
            }

            resultText = EncodeXml(resultText);
            return resultText;
        }

        public static string RemoveHexadecimals(string value)
        {
            // Only standalone lowercase hex tokens of two or more digits are removed, along with
            // one trailing punctuation mark; "0x1F," goes but "a0x1f" stays. If matching runs past
            // 200 ms, it throws.
            return Regex.Replace(value, @"(?<![\p{L}\p{N}-])(0x[0-9a-f]{2,})\p{P}?(?![\p{L}\p{N}-])", String.Empty, RegexOptions.None, TimeSpan.FromMilliseconds(200));
        }

        public static string EncodeXml(string value)
        {
            var valueResult = String.Empty;

            foreach (var c in value)
            {
                switch (c)
                {
                    case '&':
                        valueResult += "&amp;";
                        break;
                    case '<':
                        valueResult += "&lt;";
                        break;
                    case '>':
                        valueResult += "&gt;";
                        break;
                    case '"':
                        valueResult += "&quot;";
                        break;
                    default:
                        // The apostrophe is not escaped, so the output is valid in element text
                        // and in double-quoted attributes only.
                        valueResult = string.Format("{0}{1}", valueResult, c);
                        break;
                }
            }
            return valueResult;
        }

        public static bool CheckValidXmlChars(string result)
        {
            // Surrogate code units fall outside these ranges, so any character above 0xFFFF makes
            // the text count as invalid.
            return result.All(ch => ch == 0x9 || ch == 0xA || ch == 0xD || (ch >= 0x20 && ch <= 0xD7FF) || (ch >= 0xE000 && ch <= 0xFFFD));
        }

        public static T ExtractXmlToObject<T>(XmlNode node)
        {
            return DeserializeXml<T>(node);
        }

        public static T DeserializeXml<T>(XmlNode xml)
        {
            // T needs a public parameterless constructor. Only child nodes that carry a "value"
            // attribute are applied to properties.
            var resultClass = (T)Activator.CreateInstance(typeof(T));

            foreach (XmlNode node in xml.ChildNodes)
            {
                // Find the corresponding property
                var info = typeof(T).GetProperty(node.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

                // Check that the property is found, writable, has a value set,...
                if (info == null || !info.CanWrite || node.Attributes?["value"] == null)
                    continue;

                // Work with nullable
                var underlyingType = (Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType);

                 // A value that fails to convert is skipped without notice, and the property keeps
                 // its default.
                 try
                {
                    // Set the value of the property
                    info.SetValue(resultClass, GetNodeValue(underlyingType, node), null);
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            return resultClass;
        }

        private static object GetNodeValue(Type underlyingType, XmlNode node)
        {
            var value = node.Attributes?["value"]?.Value;
            if (value == null || string.IsNullOrWhiteSpace(value))
                return underlyingType.IsEnum ? (object)0 : null;

            if (underlyingType.IsEnum)
                return Enum.ToObject(underlyingType, int.Parse(value));

            // The value is tried as a bool, then as an int, before the general conversion.
            if (underlyingType != typeof(string) && Boolean.TryParse(value, out bool boolVal))
                return boolVal;
            if (int.TryParse(value, out int intVal))
                return Convert.ChangeType(intVal, underlyingType);

            return Convert.ChangeType(value, underlyingType, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Wmi non-compliant xml strings are being returned by some repositories when error query occurs. Use this to clean the error query message.
        /// </summary>
        public static string CleanInvalidXmlChars(string text)
        {
            // We got some WMI returning a non-compliant xml string. So first we need to clean this mess.
            // From xml spec valid chars:
            // #x9 | #xA | #xD | [#x20-#xD7FF] | [#xE000-#xFFFD] | [#x10000-#x10FFFF]
            // any Unicode character, excluding the surrogate blocks, FFFE, and FFFF.
            for (int i = 0; i <= 0x1F; i++)
            {
                // do not treat the TAB, CR, LF char as invalid
                if (i != 0x9 && i != 0xA && i != 0xD)
                    text = text.Replace(((char)i).ToString(CultureInfo.InvariantCulture), string.Empty);
            }

            // Only 0xFFFF is removed here. 0xFFFE and unpaired surrogates stay in the text.
            text = text.Replace(((char)0xFFFF).ToString(CultureInfo.InvariantCulture), string.Empty);
            return text;
        }
    }
}
