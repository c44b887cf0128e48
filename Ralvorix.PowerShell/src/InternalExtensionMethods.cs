using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.PowerShell
{
    internal static class InternalExtensionMethods
    {
        /// <summary>
        /// Checks whether the provided sequence contains the value, ignoring case.
        /// </summary>
        /// <param name="list"> The sequence that should be checked. </param>
        /// <param name="value"> The value to look for. </param>
        /// <returns> <c>true</c> if the source list contains an element that equals <paramref name="value"/>; otherwise, <c>false</c>. </returns>
        internal static bool CaseInsensitiveContains(this IEnumerable<string> list, string value)
        {
            // A null sequence counts as not containing the value, rather than throwing.
            return list != null && list.Contains(
                value,
                StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Treats a null sequence the same as one with no elements; Any stops after the first
        /// element.
        /// </summary>
        internal static bool IsNullOrEmpty<T>(this System.Collections.Generic.IEnumerable<T> list)
        {
            return list == null || !list.Any();
        }
    }
}
