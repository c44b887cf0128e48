using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Domain
{
    /// <summary>
    /// Provides methods which converts the list to comma separated string 
    /// and vice versa
    /// </summary>
    public static class MappingHelpers
    {
        /// <summary>
        /// A null list gives an empty string, and null entries become empty text. For example,
        /// ["a","b"] with "," gives "a,b".
        /// </summary>
        public static string GetStringFromList(IEnumerable<string> list, string separator)
        {
            return list == null ? string.Empty : string.Join(separator, list);
        }

        /// <summary>
        /// Empty or whitespace-only input gives an empty list. Empty pieces are dropped, so "a,,b"
        /// with "," gives ["a","b"], but spaces around items are kept.
        /// </summary>
        public static List<string> GetListFromString(string list, string separator)
        {
            if (!string.IsNullOrWhiteSpace(list))
            {
                return list.Split(new string[] { separator }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            else { return new List<string>(0); }
        }
    }
}
