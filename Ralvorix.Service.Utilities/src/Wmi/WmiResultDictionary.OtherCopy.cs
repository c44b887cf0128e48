/*
 * Dictionary of WMI property values that is either built from a ManagementBaseObject or wraps a
 * dictionary the caller supplies. When built from a management object, keys ignore case, text
 * values are trimmed, arrays are flattened to text, and text properties named like install dates
 * become DateTime values; the source object is then disposed. The indexer returns an empty string
 * for a missing key instead of throwing, and Add overwrites instead of rejecting duplicates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Management;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Converters.Dates;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Service.Utilities.Wmi;

public class WmiResultDictionary : IDictionary<string, object>
{
    private Dictionary<string, object> _dictWmi = new Dictionary<string, object>();

    public WmiResultDictionary(ManagementBaseObject obj)
    {
        _dictWmiFromObject(obj);
    }

    public WmiResultDictionary(Dictionary<string, object> dict)
    {
        // Keeps the caller's dictionary by reference, so changes show on both sides, and that
        // dictionary's key comparer applies, not the case-insensitive one.
        _dictWmi = dict;
    }

    private void _dictWmiFromObject(ManagementBaseObject originalObject)
    {
        _dictWmi = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
        // Declared outside the try so the catch can log which property failed.
        string key = string.Empty;
        try
        {
            foreach (PropertyData prop in originalObject.Properties)
            {
                key = prop.Name;
                Array? arr = originalObject[key] as Array;
                if (arr != null)
                {
                    // The flattened array text is trimmed.
                    _dictWmi.Add(key, Utils.ConvertArray(arr).Trim());
                    continue;
                }

                // Any text property whose name contains "install" is parsed as a management date;
                // other values, including null, are stored as they are.
                if (key.CaseInsensitiveContains("install") && originalObject[key] is string)
                {
                    _dictWmi.Add(key, WmiDateToDate(originalObject[key].ToString())!);
                }
                else if (originalObject[key] is string)
                {
                    _dictWmi.Add(key, originalObject[key].ToString().Trim());
                }
                else
                {
                    _dictWmi.Add(key, originalObject[key]);
                }
            }

            // Reached only when every property was read. After an exception the object is not
            // disposed, and the dictionary keeps the entries added before the failure.
            originalObject.Dispose();
        }
        catch (Exception exc)
        {
            Logger.LogSection(LogSection.WMI, LogLevel.Warn, exc, "key is " + key);
        }
    }

    public static DateTime WmiDateToDate(string input)
    {
        // '*' marks unknown digits in WMI datetime text and is read as '0'. The 14 characters from
        // Left(14) must match yyyyMMddHHmmss exactly, or the result is SqlDateNormalizer.MinDate.
        if (!DateTime.TryParseExact(input.Replace('*', '0').Left(14), "yyyyMMddHHmmss",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result))
            return SqlDateNormalizer.MinDate;

        return new SqlDateNormalizer().Convert(result);
    }


    public object this[string key]
    {
        // A missing key yields string.Empty, whereas TryGetValue reports false.
        get => _dictWmi.TryGetValue(key, out var value) ? value : string.Empty;
        set => _dictWmi[key] = value;
    }

    public ICollection<string> Keys => _dictWmi.Keys;
    public ICollection<object> Values => _dictWmi.Values;
    public int Count => _dictWmi.Count;
    public bool IsReadOnly => false;

    public void Add(string key, object value)
    {
        _dictWmi[key] = value;
    }

    public void Add(KeyValuePair<string, object> item)
    {
        _dictWmi[item.Key] = item.Value;
    }

    public void Clear()
    {
        _dictWmi.Clear();
    }

    public bool Contains(KeyValuePair<string, object> item)
    {
        // == on object compares references, so two separately boxed values of 5 do not count as
        // equal.
        return _dictWmi.ContainsKey(item.Key) && _dictWmi[item.Key] == item.Value;
    }

    public bool ContainsKey(string key)
    {
        return _dictWmi.ContainsKey(key);
    }

    public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
    {
        ((ICollection<KeyValuePair<string, object>>)_dictWmi).CopyTo(array, arrayIndex);
    }

    public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
    {
        return _dictWmi.GetEnumerator();
    }

    public bool Remove(string key)
    {
        return _dictWmi.Remove(key);
    }

    public bool Remove(KeyValuePair<string, object> item)
    {
        // Removes by key alone, whatever the stored value.
        return _dictWmi.Remove(item.Key);
    }

    public bool TryGetValue(string key, out object value)
    {
        return _dictWmi.TryGetValue(key, out value);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return _dictWmi.GetEnumerator();
    }
}
