/*
 * Copies the properties of one WMI result into a case-insensitive dictionary and normalizes the
 * values as it loads them. Arrays are joined into text, properties whose names match "Date" become
 * DateTime, and strings are trimmed. The source object is disposed once loading ends. After that
 * the class acts as an IDictionary with lenient rules: a missing key reads as an empty string, and
 * Add overwrites instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Management;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Service.Utilities.Wmi
{
    /// <summary>
    /// A dictionary wrapper for a WMI query result
    /// </summary>
    public class WmiResultDictionary : IDictionary<string, object?>
    {
        /// <summary>
        /// Keys ignore case, so "Name" and "NAME" find the same entry. The second constructor
        /// replaces this dictionary with the caller's, so its comparer applies instead.
        /// </summary>
        private Dictionary<string, object?> dict = new Dictionary<string, object?>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Initializes the wrapper with the specified query result
        /// </summary>
        /// <param name="obj">The query result to load from</param>
        public WmiResultDictionary(ManagementBaseObject obj)
        {
            loadFromMO(obj);
        }

        public WmiResultDictionary(Dictionary<string, object?> dict)
        {
            // Stores the caller's dictionary itself, not a copy, so later changes through either
            // reference are visible in both.
            this.dict = dict;
        }

        /// <summary>
        /// The checks run in a fixed order: arrays, then names matching "Date", then strings, then
        /// everything else. A string property whose name matches "Date" therefore takes the date
        /// branch and is stored as a DateTime, not as trimmed text.
        /// </summary>
        private void loadFromMO(ManagementBaseObject mbo)
        {
            dict = new Dictionary<string, object?>(StringComparer.InvariantCultureIgnoreCase);
            // Holds the name of the property being processed so the error log can name it.
            string val = string.Empty;
            try
            {
                foreach (PropertyData prop in mbo.Properties)
                {
                    val = prop.Name;
                    if (mbo[val] is Array arr)
                    {
                        dict.Add(val, arr.ConvertArray(", ").Trim());
                    }
                    else if (val.CaseInsensitiveContains("Date"))
                    {
                        dict.Add(val, WmiDateToDate(mbo[val]?.ToString()));
                    }
                    else if (mbo[val] is string)
                    {
                        dict.Add(val, mbo[val]?.ToString().Trim());
                    }
                    else
                    {
                        dict.Add(val, mbo[val]);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.WMtools, LogLevel.ErrorLabel, ex, "Error processing field " + val);
            }
            finally
            {
                // The constructor takes ownership of the source object and disposes it even after
                // an error, so callers must not use it afterwards.
                mbo.Dispose();
            }
        }

        /// <summary>
        /// Converts a DMTF date to a <see cref="DateTime"/> value
        /// </summary>
        /// <param name="input">The DMTF string to convert</param>
        /// <returns>The corresponding <see cref="DateTime"/> object</returns>
        public static DateTime WmiDateToDate(string input)
        {
            // DMTF strings start with 14 digits for year through second. '*' wildcards become '0'
            // and only those 14 characters are parsed. Fractional seconds and the UTC offset are
            // dropped, so the result is wall-clock time with an unspecified Kind. A null, blank or
            // unparseable input returns SqlDateNormalizer.MinDate. For example, a wildcard month
            // becomes "00", which fails to parse and gives MinDate.
            if (string.IsNullOrWhiteSpace(input))
            {
                return Ralvorix.Service.Utilities.Converters.Dates.SqlDateNormalizer.MinDate;
            }

            if (!DateTime.TryParseExact(input.Replace('*', '0').Left(14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result))
            {
                return Ralvorix.Service.Utilities.Converters.Dates.SqlDateNormalizer.MinDate;
            }

            return new Ralvorix.Service.Utilities.Converters.Dates.SqlDateNormalizer().Convert(result);
        }


        /// <summary>
        /// Gets the value for the specified key as the specified generic type
        /// </summary>
        /// <typeparam name="T">The type to return the value as</typeparam>
        /// <param name="key">The key to retrieve the value from</param>
        /// <returns>The specified value</returns>
        public T? Get<T>(string key)
        {
            // A missing key or a null value gives default(T). Otherwise the stored object is cast
            // to T, so a mismatched type throws InvalidCastException. For example, a boxed uint
            // read with Get<int> throws, because unboxing needs the exact type.
            if (dict.ContainsKey(key) && dict[key] != null)
            {
                return (T?)dict[key]!;
            }

            return default;
        }

        #region IDictionary Members

        // Object indexer
        public object? this[string key]
        {
            // A missing key returns string.Empty rather than throwing; a key that is present with
            // a null value returns null.
            get
            {
                if (!dict.ContainsKey(key))
                {
                    return string.Empty;
                }

                return dict[key];
            }
            set => dict[key] = value;
        }

        // Collections
        public ICollection<string> Keys => dict.Keys;
        public ICollection<object?> Values => dict.Values;

        // Misc properties
        public int Count => dict.Count;
        public bool IsReadOnly => false;

        // Methods
        public void Add(string key, object? value)
        {
            // Uses the indexer, so an existing key is overwritten instead of raising the
            // ArgumentException a plain Dictionary would.
            dict[key] = value;
        }

        public void Add(KeyValuePair<string, object?> item)
        {
            dict[item.Key] = item.Value;
        }

        public void Clear()
        {
            dict.Clear();
        }

        public bool Contains(KeyValuePair<string, object?> item)
        {
            // The == operator on object compares references. Two separately boxed numbers with the
            // same value compare unequal, and so can equal strings that are different instances.
            return dict.ContainsKey(item.Key) && dict[item.Key] == item.Value;
        }

        public bool ContainsKey(string key)
        {
            return dict.ContainsKey(key);
        }

        public void CopyTo(KeyValuePair<string, object?>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, object?>>)dict).CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<string, object?>> GetEnumerator()
        {
            return (dict as IEnumerable<KeyValuePair<string, object?>>).GetEnumerator();
        }

        public bool Remove(string key)
        {
            return dict.Remove(key);
        }

        public bool Remove(KeyValuePair<string, object?> item)
        {
            // Removes by key alone; the pair's value is not compared.
            return dict.Remove(item.Key);
        }

        public bool TryGetValue(string key, out object? value)
        {
            return dict.TryGetValue(key, out value);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return (dict as IEnumerable).GetEnumerator();
        }
        #endregion // IDictionary Members
    }
}
