/*
 * Reports whether a string sequence holds a value, comparing with invariant culture and ignoring
 * case, and returns false for a null sequence instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Utilities.Strings
{
    public static class ListExtensions
    {
        public static bool CaseInsensitiveContains(this IEnumerable<string> list, string value)
        {
            return list != null && list.Contains(value, StringComparer.InvariantCultureIgnoreCase);
        }
    }
}
