using System;
using System.Linq;

namespace Ralvorix.Service.Utilities.Strings;

public static class StringArrayExtensions
{
    /// <summary>
    /// Checks if the string array contains particular substring of the specified string
    /// </summary>
    /// <param name="stringArray">String array to search in</param>
    /// <param name="stringToSearch">String occurance to search for</param>
    /// <returns></returns>
    public static bool ContainsSubstring(this string[] stringArray, string stringToSearch)
    {
        // Matching is ordinal and case-sensitive; an empty array gives false, and a null element
        // throws.
        return stringArray.Any(s => s.Contains(stringToSearch));
    }
}
