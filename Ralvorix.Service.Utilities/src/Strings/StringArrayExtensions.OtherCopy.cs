/*
 * Reports whether any element of the array contains the given text as an ordinal substring.
 */
using System.Linq;

namespace Ralvorix.Service.Utilities.Strings
{
    public static class StringArrayExtensions
    {
        public static bool ContainsSubstring(this string[] stringArray, string stringToSearch)
        {
            return stringArray.Any(a => a.Contains(stringToSearch));
        }
    }
}
