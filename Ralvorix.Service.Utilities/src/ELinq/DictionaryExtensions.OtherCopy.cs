/*
 * Copies the entries of one dictionary into another in place and returns the target so calls can
 * be chained.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Utilities.ELinq
{
    public static class DictionaryExtensions
    {
        public static Dictionary<TKey, TValue> AddRange<TKey, TValue>(this Dictionary<TKey, TValue> toDictionary,
            Dictionary<TKey, TValue> fromDictionary, bool overwriteOriginals = true)
        {
            if (toDictionary == null)
            {
                // The text passed here is used as the exception's parameter name.
                throw new ArgumentNullException("to dictionary");
            }
            if (fromDictionary == null)
            {
                throw new ArgumentNullException("from dictionary");
            }

            foreach (var entry in fromDictionary)
            {
                // With overwriteOriginals true, incoming values replace existing ones: {a:1}
                // merged with {a:2, b:3} gives {a:2, b:3}. With it false, existing keys are kept
                // and only new keys are added, which gives {a:1, b:3}.
                if (overwriteOriginals || !toDictionary.ContainsKey(entry.Key))
                {
                    toDictionary[entry.Key] = entry.Value;
                }
            }

            return toDictionary;
        }
    }
}
