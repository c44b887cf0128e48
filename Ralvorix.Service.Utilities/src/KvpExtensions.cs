/*
 * Lets a KeyValuePair be deconstructed, as in foreach (var (k, v) in dictionary).
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Utilities
{
    internal static class KvpExtensions
    {
        public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> kvp, out TKey key, out TValue value)
        {
            key = kvp.Key;
            value = kvp.Value;
        }
    }
}
