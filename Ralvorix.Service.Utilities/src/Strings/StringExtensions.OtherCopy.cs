using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Ralvorix.Service.Utilities.Strings
{
    public static class StringExtensions
    {
        /// <summary>
        /// Returns a new string in which all leading and all trailing white-space characters are removed.
        /// </summary>
        /// <returns>
        /// The trimmed string, or an empty string when the value is null.
        /// </returns>
        /// <remarks>Introduced again so that tests which previously called MyStrings.Trim() don't break.</remarks>
        public static string Trim(this string value)
        {
            return value == null ? string.Empty : value.Trim();
        }

        public static bool HasValue(this String value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        public static string XMLEncode(this string value)
        {
            return value == null ? string.Empty : XmlConvert.EncodeName(value);
        }

        public static string XMLDecode(this string value)
        {
            return value == null ? string.Empty : XmlConvert.DecodeName(value);
        }

        public static string UpperFirst(this string value)
        {
            if (value.Length == 0)
            {
                return value;
            }

            return value.ToLower().Remove(0, 1).Insert(0, value.Substring(0, 1).ToUpper());
        }

        public static bool CaseInsensitiveContains(this string text, string value)
        {
            return text != null && text.IndexOf(value, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        public static bool CaseInsensitiveEquals(this string text, string value)
        {
            return string.Equals(text, value, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Performs a case-insensitive comparison of the specified text against multiple values and returns if any match exists.
        /// </summary>
        /// <param name="text">The text to compare against the values.</param>
        /// <param name="values">The values to compare with the text. If no values are provided, an empty array is assumed and default(bool) is returned.</param>
        /// <returns>True if any of the values match the text, otherwise false.</returns>
        public static bool CaseInsensitiveEqualsAny(this string text, params string[] values)
        {
            return values.Any(t => text.CaseInsensitiveEquals(t));
        }

        public static bool CaseInsensitiveStartsWith(this string text, string value)
        {
            return text != null && text.StartsWith(value, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool CaseInsensitiveEndsWith(this string text, string value)
        {
            return text != null && text.EndsWith(value, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Gets the port from Url.
        /// </summary>
        /// <param name="url">The url string.</param>
        /// <returns></returns>
        public static int GetPortFromUrl(this string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return 0; //some default value like -1 or int.MinValue break the API
            }

            try
            {
                return new Uri(url).Port;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        ///     Gathers all indexes of value expression found in input string.
        /// </summary>
        /// <param name="str"> the String we process</param>
        /// <param name="value">the expression we look for in our String.</param>        
        /// <returns> the list of indexes</returns>
        public static List<int> AllIndexesOf(this string str, string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                throw new ArgumentException("the value parameter cannot be empty.", "value");
            }

            List<int> allIndexes = new List<int>();
            int offset = 0;
            int idx;
            while ((idx = str.IndexOf(value, offset)) != -1)
            {
                allIndexes.Add(idx);
                offset = idx + value.Length;
            }

            return allIndexes;
        }

        /// <summary>
        ///     Splits a given source string to different sub strings at the indexes provided.
        /// </summary>
        /// <param name="source"> the String we process</param>
        /// <param name="index">the indexes to split the original string in</param>     
        /// <returns> the list of SubStrings built</returns>
        public static List<string> SplitAt(this string source, List<int> index)
        {
            index = (from i in index.Distinct() orderby i select i).ToList();

            List<string> output = new List<string>();
            int current = 0;

            for (int i = 0; i < index.Count; i++)
            {
                output.Add(source.Substring(current, index[i] - current));
                current = index[i];
            }

            output.Add(source.Substring(current));

            return output;
        }

        /// <summary>
        /// Converts object to string
        /// </summary>
        /// <param name="obj"> The given object</param>
        /// <returns> Returns object as string</returns>
        public static string ToStringNullChecked(this Object obj)
        {
            { return obj == null ? String.Empty : obj.ToString(); }
        }
    }
}
