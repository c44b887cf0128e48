/*
 * Reads and writes values under HKEY_LOCAL_MACHINE\SOFTWARE\Ralvorix\Echo, with each subKey
 * argument appended to that base path. Every method starts from the shared RegistryHive field,
 * opens its key, does one read, write or delete, and closes the key itself. Readers turn a missing
 * key, a missing value or a conversion error into a fallback (null, 0 or a fixed date) instead of
 * throwing. Writers create the key path when it is absent and swallow SetValue errors. Dates and
 * GUIDs are stored as text so the matching readers can parse them back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Win32;

namespace Ralvorix.Echo.Client.BL.Scanning
{
    public static class RegHelper
    {
        private const string BaseKey = @"SOFTWARE\Ralvorix\Echo";

        /// <summary>
        /// Returns a map from key name to that key's values. With no child keys, the result holds
        /// one entry named by subKey with the key's own values. With children such as A and B, it
        /// holds entries A and B, and the parent's own values are left out. Null when the key is
        /// missing or any read fails, for example when a listed child cannot be opened.
        /// </summary>
        public static Dictionary<string, Dictionary<string, object>> ReadAllItems(string subKey)
        {
            RegistryKey localMachine = RegistryHive;

            RegistryKey key = localMachine.OpenSubKey($"{BaseKey}\\{subKey}");

            if (key == null)
                return null;

            try
            {
                string[] subKeys = key.GetSubKeyNames();

                Dictionary<string, Dictionary<string, object>> items = new Dictionary<string, Dictionary<string, object>>();

                if (subKeys.Length == 0)
                {
                    ReadEntireFolder(items, key, subKey);
                    return items;
                }

                foreach (string s in subKeys)
                {
                    // Each child is opened read-only by its full path from the hive and closed
                    // before the next one is read.
                    RegistryKey folderKey = localMachine.OpenSubKey($"{BaseKey}\\{subKey}\\{s}");

                    ReadEntireFolder(items, folderKey, s);

                    folderKey.Close();
                    folderKey.Dispose();
                }

                return items;
            }
            catch
            {
                return null;
            }
            finally
            {
                key.Close();
                key.Dispose();
            }
        }

        /// <summary>
        /// Copies every value of key into a new map added under keyname, keeping the raw object
        /// GetValue gives (string, int, string[] and so on). Add throws if keyname is already
        /// present, which cannot happen in ReadAllItems because sibling key names are unique. A key
        /// with no values adds an empty map.
        /// </summary>
        static void ReadEntireFolder(Dictionary<string, Dictionary<string, object>> dic, RegistryKey key, string keyname)
        {
            string[] valueNames = key.GetValueNames();

            Dictionary<string, object> items = new Dictionary<string, object>();

            foreach (string valueName in valueNames)
                items.Add(valueName, key.GetValue(valueName));

            dic.Add(keyname, items);
        }

        public static string ReadString(string subKey, string valueName)
        {
            RegistryKey localMachine = RegistryHive;

            RegistryKey key = localMachine.OpenSubKey($"{BaseKey}\\{subKey}");

            if (key == null)
                return null;

            try
            {
                // A missing value casts to null, and a value of another registry type fails the
                // cast and is caught, so both give null.
                return (string)key.GetValue(valueName);
            }
            catch
            {
                return null;
            }
            finally
            {
                key.Close();
                key.Dispose();
            }
        }

        public static string[] ReadMultiString(string subKey, string valueName)
        {

            RegistryKey localMachine =  RegistryHive;

            RegistryKey key = localMachine.OpenSubKey($"{BaseKey}\\{subKey}");

            if (key == null)
                return null;

            try
            {
                // Only REG_MULTI_SZ data casts to string[]; a missing value or any other type
                // gives null.
                return (string[])key.GetValue(valueName);
            }
            catch
            {
                return null;
            }
            finally
            {
                key.Close();
                key.Dispose();
            }
        }

        public static Guid? ReadGuid(string subKey, string valueName)
        {
            RegistryKey localMachine =  RegistryHive;

            RegistryKey key = localMachine.OpenSubKey($"{BaseKey}\\{subKey}");

            if (subKey == null || key == null)
                return null;

            try
            {
                object obj = key.GetValue(valueName);

                if (obj == null) return null;

                // Parses the text written by WriteGuid; text that is not a GUID is logged and
                // gives null.
                return new Guid(obj.ToString());
            }
            catch (Exception ex)
            {
                Service.Logging.Logger.Error(ex);
                return null;
            }
            finally
            {
                key.Close();
                key.Dispose();
            }
        }

        public static int ReadDword(string subKey, string valueName)
        {
            RegistryKey localMachine =  RegistryHive;

            RegistryKey key = localMachine.OpenSubKey($"{BaseKey}\\{subKey}");

            if (key == null)
                return 0;

            try
            {
                // Convert.ToInt32 turns a missing (null) value into 0 and also accepts numeric
                // strings, so "42" gives 42. A stored 0 and a missing value therefore look the
                // same to callers.
                return Convert.ToInt32(key.GetValue(valueName));
            }
            catch
            {
                return 0;
            }
            finally
            {
                key.Close();
                key.Dispose();
            }
        }

        public static DateTime ReadDate(string subKey, string valueName)
        {
            RegistryKey localMachine =  RegistryHive;

            RegistryKey key = localMachine.OpenSubKey($"{BaseKey}\\{subKey}");

            // A missing key gives the same fixed fallback date as a failed parse.
            if (key == null)
                return DateTime.ParseExact("1970-01-01 12:00:00", "yyyy-MM-dd hh:mm:ss", CultureInfo.InvariantCulture);

            try
            {
                // Expects text in the 24-hour invariant format that WriteDate stores. A missing
                // value throws on ToString and, like malformed text, is caught and gives the
                // fallback.
                return DateTime.ParseExact(key.GetValue(valueName).ToString(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            catch
            {
                return DateTime.ParseExact("1970-01-01 12:00:00", "yyyy-MM-dd hh:mm:ss", CultureInfo.InvariantCulture);
            }
            finally
            {
                key.Close();
                key.Dispose();
            }
        }

        public static void WriteDate(string subKey, string valueName, DateTime dateTime)
        {
            RegistryKey localMachine =  RegistryHive;

            // Opened writable. When the key is absent, CreateSubKey builds the whole path,
            // including missing parents. Errors from opening or creating, such as lacking write
            // access to HKEY_LOCAL_MACHINE, are not caught here and reach the caller.
            RegistryKey key = localMachine.OpenSubKey($"{BaseKey}\\{subKey}", true);

            if (key == null)
                key = localMachine.CreateSubKey($"{BaseKey}\\{subKey}");

            if (key != null)
            {
                try
                {
                    try
                    {
                        // Stored as a REG_SZ string in invariant culture, so ReadDate can parse it
                        // back whatever the machine's culture; SetValue errors are dropped
                        // silently.
                        key.SetValue(valueName, dateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                    }
                    catch { }
                }
                finally
                {
                    key.Close();
                    key.Dispose();
                }
            }
        }

        public static void WriteDword(string subKey, string valueName, int number)
        {
            RegistryKey localMachine = RegistryHive;

            RegistryKey key = localMachine.OpenSubKey($"{BaseKey}\\{subKey}", true);

            if (key == null)
                key = localMachine.CreateSubKey($"{BaseKey}\\{subKey}");

            if (key != null)
            {
                try
                {
                    try
                    {
                        // An int is stored as REG_DWORD, which ReadDword reads back.
                        key.SetValue(valueName, number);
                    }
                    catch { }
                }
                finally
                {
                    key.Close();
                    key.Dispose();
                }
            }
        }

        public static void WriteGuid(string subKey, string valueName, Guid guid)
        {
            RegistryKey localMachine =  RegistryHive;

            RegistryKey key = localMachine.OpenSubKey($"{BaseKey}\\{subKey}", true);

            if (key == null)
                key = localMachine.CreateSubKey($"{BaseKey}\\{subKey}");

            if (key != null)
            {
                try
                {
                    try
                    {
                        // A Guid is not a type SetValue maps directly, so it stores
                        // guid.ToString() as REG_SZ, which is the text ReadGuid parses.
                        key.SetValue(valueName, guid);
                    }
                    catch { }
                }
                finally
                {
                    key.Close();
                    key.Dispose();
                }
            }
        }

        public static void WriteString(string subKey, string valueName, string str)
        {
            RegistryKey localMachine =  RegistryHive;

            RegistryKey key = localMachine.OpenSubKey($"{BaseKey}\\{subKey}", true);

            if (key == null)
                key = localMachine.CreateSubKey($"{BaseKey}\\{subKey}");

            if (key != null)
            {
                try
                {
                    try
                    {
                        // A null str makes SetValue throw; the exception is swallowed and nothing
                        // is written.
                        key.SetValue(valueName, str);
                    }
                    catch { }
                }
                finally
                {
                    key.Close();
                    key.Dispose();
                }
            }
        }

        public static void WriteMultiString(string subKey, string valueName, string[] multiStr)
        {
            RegistryKey localMachine = RegistryHive;

            RegistryKey key = localMachine.OpenSubKey($"{BaseKey}\\{subKey}", true);

            if (key == null)
                key = localMachine.CreateSubKey($"{BaseKey}\\{subKey}");

            if (key != null)
            {
                try
                {
                    try
                    {
                        // A string[] is stored as REG_MULTI_SZ and read back by ReadMultiString. A
                        // null array or a null element throws inside SetValue and is swallowed.
                        key.SetValue(valueName, multiStr);
                    }
                    catch { }
                }
                finally
                {
                    key.Close();
                    key.Dispose();
                }
            }
        }

        /// <summary>
        /// Makes sure the key path exists without writing any value, and releases the opened or
        /// created handle at once.
        /// </summary>
        public static void CreateKey(string subKey)
        {
            RegistryKey localMachine =  RegistryHive;

            RegistryKey key = localMachine.OpenSubKey($"{BaseKey}\\{subKey}", true);

            if (key == null)
                key = localMachine.CreateSubKey($"{BaseKey}\\{subKey}");

            if (key != null)
                key.Dispose();
        }

        /// <summary>
        /// Removes the value named keyToDelete, not a key, from the given key. A missing key is
        /// skipped by the null check, and a missing value is ignored because of the false argument.
        /// </summary>
        public static void DeleteKey(string subKey, string keyToDelete)
        {
            RegistryKey localMachine =  RegistryHive;
            using (RegistryKey key = localMachine.OpenSubKey($"{BaseKey}\\{subKey}", true))
            {
                key?.DeleteValue(keyToDelete, false);
            }
        }

        /// <summary>
        /// Deletes every value stored directly in the key but keeps the key and its child keys; a
        /// missing key does nothing.
        /// </summary>
        public static void DeleteAllSubKeys(string regKey)
        {
            RegistryKey localMachine =  RegistryHive;
            
            using RegistryKey key = localMachine.OpenSubKey(BaseKey + "\\" + regKey, true);

            if (key == null)
                return;
            
            foreach (string keyName in key.GetValueNames())
            {
                key?.DeleteValue(keyName, false);
            }
        }
        
        /// <summary>
        /// Deletes each child key with all its descendants, while the key itself and its own values
        /// remain; a missing key does nothing.
        /// </summary>
        public static void DeleteAllSubKeyTrees(string regKey)
        {
            RegistryKey localMachine =  RegistryHive;
            
            using RegistryKey key = localMachine.OpenSubKey(BaseKey + "\\" + regKey, true);

            if (key == null)
                return;
            
            foreach (string keyName in key.GetSubKeyNames())
            {
                key?.DeleteSubKeyTree(keyName, false);
            }
        }
        
        /// <summary>
        /// Shared HKEY_LOCAL_MACHINE root used by every method and never closed here. The registry
        /// view it reads, 32-bit or 64-bit, follows the bitness of the process.
        /// </summary>
        private static readonly RegistryKey RegistryHive = Registry.LocalMachine;
    }
}
