/*
 * Exposes framework string and character checks as extension methods and collects the positions of
 * the list items that match a predicate.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Scanning.Linux.Parsers
{
    /// <summary>
    /// Extension forms the Linux parsers call.
    /// </summary>
    public static class ParserExtensions
    {
        public static bool EqualsOrdinalIgnoreCase(this string text, string other)
        {
            // Two nulls count as equal, while null against any text does not.
            return string.Equals(text, other, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsNullOrWhiteSpace(this string text)
        {
            return string.IsNullOrWhiteSpace(text);
        }

        public static bool IsHexDigit(this char character)
        {
            // Accepts 0-9, a-f and A-F only.
            return Uri.IsHexDigit(character);
        }

        /// <summary>
        /// The indexes of every item that matches, in order.
        /// </summary>
        public static List<int> FindAllIndexOf<T>(this List<T> list, Predicate<T> match)
        {
            var indexes = new List<int>();
            // For items [3, 8, 5, 8] and match x == 8 the result is [1, 3]; no match gives an
            // empty list, not null.
            for (var i = 0; i < list.Count; i++)
            {
                if (match(list[i]))
                {
                    indexes.Add(i);
                }
            }

            return indexes;
        }
    }
}
