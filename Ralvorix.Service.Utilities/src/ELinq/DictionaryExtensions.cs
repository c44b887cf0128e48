using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Utilities.ELinq
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Combines a dictionary with the values of another dictionary
        /// </summary>
        /// <param name="toDictionary">Dictionary to append values to</param>
        /// <param name="fromDictionary">Dictionary to take values from</param>
        /// <param name="overwriteOriginals">Marks if the values from the fromDictionary should take precedence</param>
        /// <returns>The combined dictionary</returns>
        public static Dictionary<TKey, TValue> AddRange<TKey, TValue>(this Dictionary<TKey, TValue> toDictionary,
                                                                      Dictionary<TKey, TValue> fromDictionary,
                                                                      bool overwriteOriginals = true)
        {
            if (toDictionary == null) throw new ArgumentNullException(nameof(toDictionary));
            if (fromDictionary == null) throw new ArgumentNullException(nameof(fromDictionary));
            // When overwriteOriginals is false, existing keys keep their values. Returns
            // toDictionary, which has been changed in place.
            foreach (var key in fromDictionary)
                if (overwriteOriginals || !toDictionary.ContainsKey(key.Key))
                    toDictionary[key.Key] = key.Value;
            return toDictionary;
        }
    }
}
