/*
 * Runs WMI queries against a scope string built from a server and namespace and turns the returned
 * objects into either property dictionaries or ScanCollection lists of key/value records.
 * WMIQueryValid only checks whether a query completes. GetWmi streams results lazily and keeps the
 * scope and searcher open until enumeration ends. GetWmiToScanCollection builds the whole list at
 * once, logging and swallowing failures through LogException, which skips invalid-namespace and
 * invalid-class errors. ManagementObjectToScanCollection flattens each object: arrays are joined,
 * time-named fields become formatted timestamps and strings are trimmed.
 */
using Ralvorix.Scanning.Windows.Wmi.Enums;
using Ralvorix.Scanning.Windows.Wmi.Interfaces;
using Ralvorix.Scanning.Windows.Wmi.Models;
using Ralvorix.Service.Domain.DriverScanning;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Scanning.Scanners.Windows.Wmi;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Strings;
using Ralvorix.Service.Utilities.Wmi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Management.Automation;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;

namespace Ralvorix.Scanning.Windows.Wmi
{
    public partial class WmiScanner : IWmiScanner
    {
        #region Public Methods

        /// <summary>
        /// Any exception from building the scope or running the query, including a timeout, yields
        /// false rather than propagating. The connection waits up to one minute, while the query
        /// timeout comes from settings.
        /// </summary>
        public static bool WMIQueryValid(string querystr, string scopestring, bool enablePrivileges = false)
        {
            ConnectionOptions connectionOptions = new ConnectionOptions()
            {
                Timeout = new TimeSpan(0, 1, 0)
            };
            if (enablePrivileges)
            {
                connectionOptions.EnablePrivileges = true;
            }

            try
            {
                using (var wmiObj = new ManagementObjectDisposer())
                {
                    using (var scopeDisposer = new ManagementScopeDisposer(scopestring, connectionOptions))
                    {
                        wmiObj.Get(querystr, scopeDisposer.Scope, new EnumerationOptions()
                        {
                            ReturnImmediately = true,
                            Rewindable = false,
                            Timeout = ScanUtils.GetWmiQueryTimeoutFromSettingsOrDefaultTo3Minutes()
                        });
                        // Returning inside both using blocks still disposes the object and the
                        // scope before the caller gets true.
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// This is an iterator, so no scope is created, connected or queried until the caller
        /// starts enumerating. Errors surface during enumeration, and the scope and searcher stay
        /// open until enumeration finishes or the enumerator is disposed.
        /// </summary>
        public IEnumerable<WmiResultDictionary> GetWmi(string scanServerName, WmiScanningTarget target, string wmiNamespace, string wmiClass, string[] selectFields)
        {
            // The namespace is appended directly, so it must carry its own leading separator:
            // server "srv" with "\root\cimv2" gives "\\srv\root\cimv2".
            var scopestring = @"\\" + scanServerName + wmiNamespace;
            var selectStr = "*";
            if (selectFields != null && selectFields.Length > 0)
            {
                selectStr = "";
                foreach (var prop in selectFields)
                {
                    // Each field is bracketed and only later ones get a comma, because selectStr
                    // is still empty on the first pass: ["Name","Size"] becomes "[Name],[Size]".
                    selectStr += (selectStr == "" ? "" : ",") + "[" + prop + "]";
                }
                selectStr = selectStr.TrimEnd('.');
            }
            // Null or empty selectFields leaves "*", giving "select * from " plus the class name.
            string querystr = "select " + selectStr + " from " + wmiClass;

            var connectionOptions = new ConnectionOptions()
            {
                Timeout = new TimeSpan(0, 1, 0)
            };
            if (target.EnablePrivileges)
            {
                connectionOptions.EnablePrivileges = true;
            }
            // Without credentials the connection options keep their default identity.
            if (target.HasCredentials)
            {
                connectionOptions.SecurePassword = target.Password;
                connectionOptions.Username = target.UserName;
            }
            using (var scopeDisposer = new ManagementScopeDisposer(scopestring, connectionOptions))
            {
                // An explicit connect happens only on request, so connection errors surface here
                // instead of on the first query.
                if (target.EnsureConnected)
                {
                    scopeDisposer.Scope.Connect();
                }

                using (var q = new ManagementObjectSearcherDisposer().GetSearcher(scopeDisposer.Scope, querystr))
                using (var searcher = q.Searcher)
                using (var objectCollection = searcher.Get())
                {
                    foreach (var item in ManagementObjectToResultDictionary(objectCollection))
                    {
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Each object is wrapped only as the caller reaches it, so the collection must still be
        /// undisposed while this runs.
        /// </summary>
        private static IEnumerable<WmiResultDictionary> ManagementObjectToResultDictionary(ManagementObjectCollection collection)
        {
            foreach (ManagementBaseObject wmiObject in collection)
            {
                yield return new WmiResultDictionary(wmiObject);
            }
        }

        /// <summary>
        /// The result starts as an empty list, so any failure that is caught and logged returns an
        /// empty list instead of throwing. Privileges are enabled by default here, unlike
        /// WMIQueryValid, and enumeration may take up to 30 minutes.
        /// </summary>
        public static List<ScanCollection> GetWmiToScanCollection(string scopestring, string querystr, WmiSection section = WmiSection.UNKNOWN, bool enablePrivileges = true)
        {
            List<ScanCollection> result = new List<ScanCollection>();
            ConnectionOptions connectionOptions = new ConnectionOptions()
            {
                Timeout = new TimeSpan(0, 1, 0)
            };
            if (enablePrivileges)
            {
                connectionOptions.EnablePrivileges = true;
            }
            using (var scopeDisposer = new ManagementScopeDisposer(scopestring, connectionOptions))
            {
                try
                {
                    using (var wmiObject = new ManagementObjectDisposer())
                    {
                        try
                        {
                            EnumerationOptions options = new EnumerationOptions()
                            {
                                Rewindable = false,
                                ReturnImmediately = true,
                                Timeout = new TimeSpan(0, 30, 0)
                            };
                            // The objects are all read here, inside the using blocks, before the
                            // scope and object disposers release them.
                            result = ManagementObjectToScanCollection(wmiObject.Get(querystr, scopeDisposer.Scope, options)).ToList();
                        }
                        catch (Exception ex)
                        {
                            var message = "Error while getting WMI - Query: " + querystr;
                            LogException(ex, message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    var message = "Error while getting WMI - Query: " + querystr;
                    LogException(ex, message);
                }
                return result;
            }
        }

        /// <summary>
        /// A failure inside one object drops only that object. A failure in the enumeration itself
        /// stops the loop and returns the objects collected so far. keyName lives outside the loop
        /// so the warning can name the field being read when the error happened.
        /// </summary>
        public static List<ScanCollection> ManagementObjectToScanCollection(IEnumerable<ManagementBaseObject> collection)
        {
            var lstResult = new List<ScanCollection>();
            var keyName = string.Empty;
            try
            {
                foreach (var wmiObj in collection)
                {
                    // Resetting the name per object keeps a failure before the first property from
                    // reporting the previous object's last field.
                    keyName = string.Empty;
                    try
                    {
                        var scanCollection = new ScanCollection();
                        foreach (PropertyData properties in wmiObj.Properties)
                        {
                            keyName = properties.Name;
                            var obj = wmiObj[keyName];
                            // Arrays are handled before the time check, so an array field whose
                            // name contains "time" is joined instead of parsed as a date.
                            if (obj is Array array)
                            {
                                scanCollection.Add(new ScanRecord()
                                {
                                    Key = keyName,
                                    // Extra trim needed since some objects only have 1 element in an array and we don't want an empty value
                                    // example Lenovo^^^^^^^^5th Gen Intel(R) Core(TM) i7-5600U CPU @ 2.60GHz   ^^^^^^^^^^^^^^^^^^^^^^^^  ^^^^^^^^^^^^^^^^^^^  ^^^^^^^
                                    Value = array.ConvertArray("^").Trim()
                                });
                                continue;
                            }

                            // Any non-null property whose name contains "time" in any letter case is
                            // parsed as a management date string, so a non-date value here throws
                            // and drops the whole object; a null one is recorded below.
                            if (keyName.CaseInsensitiveContains("time") && obj != null)
                            {
                                // The converted value is written as a local timestamp with
                                // milliseconds and a zone offset, following the format string
                                // below.
                                scanCollection.Add(new ScanRecord()
                                {
                                    Key = keyName,
                                    Value = ManagementDateTimeConverter.ToDateTime(wmiObj[keyName].ToString()).ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")
                                });
                                continue;
                            }

                            // Strings are trimmed, while other non-null values keep their plain
                            // ToString form.
                            if (wmiObj[keyName] is string)
                            {
                                scanCollection.Add(new ScanRecord()
                                {
                                    Key = keyName,
                                    Value = wmiObj[keyName].ToString().Trim()
                                });
                                continue;
                            }

                            // A null property value is recorded with a null value.
                            scanCollection.Add(new ScanRecord()
                            {
                                Key = keyName,
                                Value = wmiObj[keyName]?.ToString()
                            });
                        }

                        // An object is added only if every one of its properties converted without
                        // throwing.
                        lstResult.Add(scanCollection);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogSection(LogSection.WMI, LogLevel.Warn, ex, $"Error parsing wmi object in the field: {keyName}", LoggingType.FileLogging);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.WMI, LogLevel.Warn, ex, $"Error parsing wmi because it only had [{lstResult.Count}] elements", LoggingType.FileLogging);
                // The partial list is returned, so callers cannot tell a cut-short enumeration
                // from a complete one.
                return lstResult;
            }

            return lstResult;
        }
        #endregion Public Methods

        #region log
        /// <summary>
        /// A ManagementException with InvalidNamespace or InvalidClass is dropped without logging,
        /// so a namespace or class missing on the target leaves no error entry. Every other
        /// exception is logged, with the extra text when it is given.
        /// </summary>
        private static void LogException(Exception e, string additionalInformation)
        {
            if (!(e is ManagementException)
                || !(((ManagementException)e).ErrorCode == ManagementStatus.InvalidNamespace
                    || ((ManagementException)e).ErrorCode == ManagementStatus.InvalidClass))
            {
                if (additionalInformation != null)
                {
                    Logger.Error("WMI failure: " + additionalInformation, e);
                }
                else
                {
                    Logger.Error(e);
                }
            }
        }
        #endregion
        /// <summary>
        /// A thin pass-through to WmiUtils. A null result stays null instead of becoming a string.
        /// </summary>
        public static string GetRegistryValueWithWmi(
            string registryKey,
            string registryValue,
            ManagementScope scope,
            ConnectionOptions connectionOptions,
            RegHive regHive = RegHive.HKEY_LOCAL_MACHINE,
            bool reuseScope = false)
        {
            return WmiUtils.GetRegistryValueWithWmi(registryKey, registryValue, scope, connectionOptions, regHive, reuseScope)?.ToString();
        }
    }
}
