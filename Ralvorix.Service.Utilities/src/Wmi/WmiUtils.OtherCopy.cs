/*
 * Static helpers that read data from Windows Management Instrumentation through System.Management:
 * connecting scopes under a given namespace, running forward-only queries, reading the registry
 * through the StdRegProv class, and slicing account strings. Query timeouts come from a setting
 * that is read on the first call and cached in a static field. The registry readers open a
 * Root\CIMV2 scope through ManagementScopeDisposer and return early when its Error flag is set.
 * GetRegistryValueWithWmi first calls GetValueType to learn a value's registry type, then calls
 * the StdRegProv getter that matches that type.
 */
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Converters.Dates;
using Ralvorix.Service.Utilities.Exceptions;
using Ralvorix.Service.Utilities.Strings;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;

namespace Ralvorix.Service.Utilities.Wmi
{
    public static class WmiUtils
    {
        /// <summary>
        /// Null until the first timeout lookup. After that it keeps the resolved value for the life
        /// of the process, so a later change to the setting is not picked up.
        /// </summary>
        private static TimeSpan? _queryTimeout;

        /// <summary>
        /// Resolves the setting once, with a default of 15 minutes, and returns the cached value on
        /// every later call. For example, a setting of 2.5 gives a timeout of 2 minutes 30 seconds.
        /// </summary>
        public static TimeSpan GetQueryTimeoutFromSettingsOrDefaultTo15Minutes()
        {
            if (_queryTimeout == null)
            {
                double minutes = ConfigurationReader.GetDoubleSetting(Parameters.WINDOWSINVENTORYFRAMEWORK_WMI_QUERY_TIMEOUT, 15);
                _queryTimeout = TimeSpan.FromMinutes(minutes);
            }
            return _queryTimeout.Value;
        }

        /// <summary>
        /// Derives the target path by lowercasing the existing scope path and replacing every
        /// "root" in it with the given path. For example, "\\srv\ROOT" becomes "\\srv\root", and
        /// with path "root\default" it becomes "\\srv\root\default".
        /// </summary>
        public static ManagementScope GetScope(string path, ManagementScope scope, ConnectionOptions connectionOptions, bool packetPrivacy = false, bool reuseScope = false)
        {
            var newPath = scope.Path.Path.ToLowerInvariant().Replace("root", path);

            // The existing scope is returned only when reuse was requested, the derived path
            // equals the current one ignoring case, and the scope is already connected. In that
            // case connectionOptions is left untouched.
            if (reuseScope && newPath.CaseInsensitiveEquals(scope.Path.Path) && scope.IsConnected)
            {
                return scope;
            }

            // This sets the level on the caller's own ConnectionOptions object, so later scopes
            // built from that object also use PacketPrivacy.
            if (packetPrivacy)
            {
                connectionOptions.Authentication = AuthenticationLevel.PacketPrivacy;
            }

            var managementScope = new ManagementScope(newPath, connectionOptions);

            // Connects immediately, so a bad namespace or a refused connection fails here rather
            // than at the first query.
            try
            {
                managementScope.Connect();
            }
            catch (Exception e)
            {
                // "Invalid namespace" failures are rethrown without being logged. Any other
                // failure is logged as an error first, and every exception reaches the caller.
                if (!e.Message.CaseInsensitiveContains("Invalid namespace"))
                {
                    Logger.LogSection(LogSection.SAU, LogLevel.Error, "The namespace " + newPath + " doesn't exist " + e.Message);
                }

                throw;
            }

            return managementScope;
        }

        /// <summary>
        /// Runs the query through ManagementObjectDisposer and wraps each result in a
        /// WmiResultDictionary. The results are turned into a list with ToList before the using
        /// block ends, so callers hold no live enumeration. Any exception is swallowed, and the
        /// caller gets an empty list.
        /// </summary>
        public static List<WmiResultDictionary> GetForwardOnlyObjectCollection(string query, ManagementScope scope, bool force32Bit = false, double? timeOutInMinutes = null, string IgnoreInvalidNamespaceExceptionOnPath = null)
        {
            using (var queryResult = new ManagementObjectDisposer())
            {
                // ReturnImmediately with Rewindable false gives a forward-only enumeration that
                // can be walked only once. A null timeOutInMinutes falls back to the cached
                // setting.
                var options = new EnumerationOptions
                {
                    ReturnImmediately = true,
                    Rewindable = false,
                    Timeout = timeOutInMinutes == null ? GetQueryTimeoutFromSettingsOrDefaultTo15Minutes() : TimeSpan.FromMinutes(timeOutInMinutes.Value)
                };

                // The __ProviderArchitecture context value asks WMI for the 32-bit provider. Both
                // context values are added only when force32Bit is set.
                if (force32Bit)
                {
                    options.Context.Add("__ProviderArchitecture", 32);
                    options.Context.Add("PointToHistoryDatabase", true);
                }
                try
                {
                    return queryResult.Get(query, scope, options).Select(m => new WmiResultDictionary(m)).ToList();
                }
                catch (Exception ex)
                {
                    // The warning is skipped only when an ignore path is given, the message
                    // contains "Invalid namespace", and the scope path contains that ignore path,
                    // all ignoring case. For example, with ignore path "root\wmi", an
                    // invalid-namespace failure on "\\srv\root\wmi" is silent, while the same
                    // failure on "\\srv\root\cimv2" is logged.
                    if (IgnoreInvalidNamespaceExceptionOnPath == null || !(ex.Message.CaseInsensitiveContains("Invalid namespace") && scope.Path.ToString().CaseInsensitiveContains(IgnoreInvalidNamespaceExceptionOnPath)))
                    {
                        Logger.LogSection(LogSection.SAU, LogLevel.Warning, ex, "Unable to obtain forward-only object collection");
                    }
                }
            }

            // Reached only after a caught exception, because the success path returns inside the
            // try.
            return new List<WmiResultDictionary>();
        }

        /// <summary>
        /// Returns the searcher's ManagementObjectCollection directly instead of copying it, so the
        /// caller owns that collection. On failure it returns null, whereas
        /// GetForwardOnlyObjectCollection returns an empty list. The options and the logging rule
        /// are the same as in that method.
        /// </summary>
        [Obsolete]
        public static ManagementObjectCollection GetForwardOnlyObjectCollectionLegacy(string query, ManagementScope scope, bool force32Bit = false, double? timeOutInMinutes = null, string IgnoreInvalidNamespaceExceptionOnPath = null)
        {
            using (var queryResult = new ManagementObjectSearcher(scope, new ObjectQuery(query)))
            {
                queryResult.Options.ReturnImmediately = true;
                queryResult.Options.Rewindable = false;
                queryResult.Options.Timeout = timeOutInMinutes == null ? GetQueryTimeoutFromSettingsOrDefaultTo15Minutes() : TimeSpan.FromMinutes(timeOutInMinutes.Value);

                if (force32Bit)
                {
                    queryResult.Options.Context.Add("__ProviderArchitecture", 32);
                    queryResult.Options.Context.Add("PointToHistoryDatabase", true);
                }
                try
                {
                    return queryResult.Get();
                }
                catch (Exception ex)
                {
                    if (IgnoreInvalidNamespaceExceptionOnPath == null || !(ex.Message.CaseInsensitiveContains("Invalid namespace") && scope.Path.ToString().CaseInsensitiveContains(IgnoreInvalidNamespaceExceptionOnPath)))
                    {
                        Logger.LogSection(LogSection.SAU, LogLevel.Warning, ex, "Unable to obtain forward-only object collection");
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Lists the subkey names under registryKey by calling StdRegProv.EnumKey. The parameter
        /// object is built from GetStringValue's signature, and only hDefKey and sSubKeyName are
        /// set. It returns an empty list when the scope failed, and null when there is no output or
        /// sNames is not a string array. Exceptions are logged and rethrown.
        /// </summary>
        public static List<string> GetRegistryKeysWithWmi(string registryKey, ManagementScope scope, ConnectionOptions connectionOptions, RegHive regHive = RegHive.HKEY_LOCAL_MACHINE, bool reuseScope = false)
        {
            ManagementBaseObject? inParams = null;
            ManagementBaseObject? outParams = null;

            using (var scopeDisposer = new ManagementScopeDisposer(@"Root\CIMV2", scope, connectionOptions, forcePacketPrivacy: false, reuseScope))
            {
                if (scopeDisposer.Error)
                {
                    return new List<string>();
                }

                try
                {
                    using (var registry = new ManagementClass(scopeDisposer.Scope, new ManagementPath("StdRegProv"), null))
                    {
                        inParams = registry.GetMethodParameters("GetStringValue");

                        inParams["hDefKey"] = regHive;
                        inParams["sSubKeyName"] = registryKey;

                        outParams = registry.InvokeMethod("EnumKey", inParams, null);
                        // The null-conditional chain yields null rather than an empty list when
                        // sNames is missing.
                        return (outParams?.Properties["sNames"].Value as string[])?.ToList();
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogSection(LogSection.SAU, LogLevel.Warning, ex, "[WMI] Failed to retrieve registry keys on path " + registryKey);
                    throw;
                }
                finally
                {
                    // Both parameter objects are disposed on every exit path, including the
                    // rethrow.
                    inParams?.Dispose();
                    outParams?.Dispose();
                    }
            }
        }

        /// <summary>
        /// Works the same way as GetRegistryKeysWithWmi but calls EnumValues, so it returns the
        /// value names under the key instead of the subkey names.
        /// </summary>
        public static List<string> GetRegistryValuesWithWmi(string registryKey, ManagementScope scope, ConnectionOptions connectionOptions, RegHive regHive = RegHive.HKEY_LOCAL_MACHINE, bool reuseScope = false)
        {
            ManagementBaseObject? inParams = null;
            ManagementBaseObject? outParams = null;

            using (var scopeDisposer = new ManagementScopeDisposer(@"Root\CIMV2", scope, connectionOptions, forcePacketPrivacy: false, reuseScope))
            {
                if (scopeDisposer.Error)
                {
                    return new List<string>();
                }

                try
                {
                    using (var registry = new ManagementClass(scopeDisposer.Scope, new ManagementPath("StdRegProv"), null))
                    {
                        inParams = registry.GetMethodParameters("GetStringValue");

                        inParams["hDefKey"] = regHive;
                        inParams["sSubKeyName"] = registryKey;

                        outParams = registry.InvokeMethod("EnumValues", inParams, null);
                        return (outParams?.Properties["sNames"].Value as string[])?.ToList();
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogSection(LogSection.SAU, LogLevel.Warning, ex, "[WMI] Failed to retrieve registry values on path " + registryKey);
                    throw;
                }
                finally
                {
                    inParams?.Dispose();
                    outParams?.Dispose();
                    }
            }
        }

        /// <summary>
        /// Makes two WMI calls: GetValueType, then the type-specific getter. It returns null when
        /// the scope failed, when the getter's ReturnValue is non-zero, when the type has no case
        /// below, or when any exception is thrown. Unlike the enumerators above, it does not
        /// rethrow. A value that GetValueType cannot find is therefore logged twice, once there and
        /// once here, and the result is null.
        /// </summary>
        public static object GetRegistryValueWithWmi(string registryKey, string registryValue, ManagementScope scope, ConnectionOptions connectionOptions, RegHive regHive = RegHive.HKEY_LOCAL_MACHINE, bool reuseScope = false)
        {
            using (var scopeDisposer = new ManagementScopeDisposer(@"Root\CIMV2", scope, connectionOptions, forcePacketPrivacy: false, reuseScope))
            {
                if (scopeDisposer.Error)
                {
                    return null;
                }

                using (var registry = new ManagementClass(scopeDisposer.Scope, new ManagementPath("StdRegProv"), null))
                {
                    ManagementBaseObject? outParams = null;
                    ManagementBaseObject? inParams = null;
                    try
                    {
                        // Throws when the key cannot be enumerated or the value name is absent.
                        // The catch below turns that into a null result.
                        var regType = GetValueType(registry, regHive, registryKey, registryValue);

                        inParams = registry.GetMethodParameters("GetStringValue");
                        inParams["hDefKey"] = regHive;
                        inParams["sSubKeyName"] = registryKey;
                        inParams["sValueName"] = registryValue;

                        object? returnValue = null;
                        // String types read sValue, where REG_MULTI_SZ yields an array. DWORD and
                        // QWORD read uValue. Binary reads uValue as a byte array.
                        switch (regType)
                        {
                            case RegType.REG_SZ:
                                outParams = registry.InvokeMethod("GetStringValue", inParams,
                                    null);
                                // A ReturnValue of 0 means success. Any other code leaves
                                // returnValue null.
                                if (Convert.ToUInt32(outParams["ReturnValue"]) == 0)
                                    returnValue = outParams["sValue"];
                                break;
                            case RegType.REG_EXPAND_SZ:
                                outParams = registry.InvokeMethod("GetExpandedStringValue", inParams,
                                    null);
                                if (Convert.ToUInt32(outParams["ReturnValue"]) == 0)
                                    returnValue = outParams["sValue"];
                                break;
                            case RegType.REG_MULTI_SZ:
                                outParams = registry.InvokeMethod("GetMultiStringValue", inParams,
                                    null);
                                if (Convert.ToUInt32(outParams["ReturnValue"]) == 0)
                                    returnValue = outParams["sValue"];
                                break;
                            case RegType.REG_DWORD:
                                outParams = registry.InvokeMethod("GetDWORDValue", inParams,
                                    null);
                                if (Convert.ToUInt32(outParams["ReturnValue"]) == 0)
                                    returnValue = outParams["uValue"];
                                break;
                            case RegType.REG_QWORD:
                                outParams = registry.InvokeMethod("GetQWORDValue", inParams,
                                    null);
                                if (Convert.ToUInt64(outParams["ReturnValue"]) == 0)
                                    returnValue = outParams["uValue"];
                                break;
                            case RegType.REG_BINARY:
                                outParams = registry.InvokeMethod("GetBinaryValue", inParams,
                                    null);
                                if (Convert.ToUInt32(outParams["ReturnValue"]) == 0)
                                    returnValue = outParams["uValue"] as Byte[];
                                break;
                        }

                        return returnValue;
                    }
                    catch (Exception ex)
                    {
                        Logger.LogSection(LogSection.SAU, LogLevel.Warning, ex,
                            "[WMI] Error getting registry value " + registryValue + " of key " + registryKey);
                        return null;
                    }
                    finally
                    {
                        inParams?.Dispose();
                        // At most one getter runs per call, so outParams holds no more than one
                        // output object to dispose.
                        outParams?.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Enumerates the values of the key and returns the type that sits at the same index as the
        /// value name in the parallel Types array. The name match is exact and case-sensitive. A
        /// non-zero ReturnValue, a missing name, or a null Types array all end in a
        /// CustomException, which is logged and rethrown.
        /// </summary>
        public static RegType GetValueType(ManagementClass mc, RegHive hDefKey, string sSubKeyName, string sValueName)
        {
            ManagementBaseObject? outMethObj = null;
            ManagementBaseObject? inMethObj = null;

            try
            {
                inMethObj = mc.GetMethodParameters("EnumValues");
                inMethObj["hDefKey"] = hDefKey;
                inMethObj["sSubKeyName"] = sSubKeyName;

                outMethObj = mc.InvokeMethod("EnumValues", inMethObj, null);

                // Convert.ToUInt32(null) returns 0, so a null output object passes this check. The
                // loop below then finds no names and the method throws "Value not found".
                if (Convert.ToUInt32(outMethObj?["ReturnValue"]) != 0)
                {
                    throw new CustomException("ConvertReturnCodeToException");
                }

                var sNames = outMethObj?["sNames"] as string[];
                var dTypes = outMethObj?["Types"] as int[];

                // When sNames is null, the lifted comparison is false, so the loop does not run.
                for (var i = 0; i < sNames?.Length; i++)
                {
                    if (sNames[i] != sValueName || dTypes == null)
                        continue;

                    var regType = (RegType)dTypes[i];
                    return regType;
                }

                throw new CustomException("ConvertReturnCodeToException: Value not found.");
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.SAU, LogLevel.Warning, ex,
                    $"Failed getting value for {sValueName}, key {sSubKeyName}");
                throw;
            }
            finally
            {
                inMethObj?.Dispose();
                outMethObj?.Dispose();
            }
        }

        /// <summary>
        /// Copies the requested fields into a dictionary whose keys ignore case. The passed object
        /// is disposed on every path, so the caller must not use it afterwards. A null object gives
        /// an empty dictionary. Two fields that differ only in case make Add throw
        /// ArgumentException, and the object is still disposed.
        /// </summary>
        public static Dictionary<string, object?> MapManagementObjectToDictionary(ManagementBaseObject? managementObject, IEnumerable<string> selectFields)
        {
            var returnDictionary = new Dictionary<string, object?>(StringComparer.InvariantCultureIgnoreCase);
            try
            {
                if (managementObject == null)
                    return returnDictionary;

                foreach (var field in selectFields)
                {
                    returnDictionary.Add(field!, managementObject[field]);
                }
            }
            finally
            {
                managementObject?.Dispose();
            }

            return returnDictionary;
        }

        /// <summary>
        /// Keeps the leading 14 characters, which are the date and time digits, and drops any
        /// fraction and offset. Asterisks are first replaced with '0'. Input that does not parse
        /// becomes SqlDateNormalizer.MinDate. For example, an all-asterisk year turns into year
        /// 0000, which fails to parse.
        /// </summary>
        public static DateTime WmiDateToDate(string input)
        {
            var isParsed = DateTime.TryParseExact(input.Replace('*', '0').Left(14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result);
            return !isParsed ? SqlDateNormalizer.MinDate : new SqlDateNormalizer().Convert(result);
        }

        /// <summary>
        /// Returns the text that starts 8 characters after the first "Domain" (case-insensitive)
        /// and stops before the final character. For example, `x.Domain="ABC"` has "Domain" at
        /// index 2, so the slice starts at 10 with length 14-11=3, giving "ABC". If "Domain" is
        /// absent, IndexOf gives -1 and the slice starts at index 7. Null or too-short input is
        /// logged and returns an empty string.
        /// </summary>
        public static string GetGroupName(string? wmiValue)
        {
            try
            {
                var offset = Convert.ToInt32(wmiValue!.IndexOf("Domain", StringComparison.InvariantCultureIgnoreCase) + 8 + 1);
                return wmiValue.Substring(offset - 1, wmiValue.Length - offset);
            }
            catch
            {
                Logger.LogSection(
                    LogSection.SAU,
                    LogLevel.Warning,
                    "Unable to find group name from WMI input string: " + wmiValue);

                return string.Empty;
            }
        }

        /// <summary>
        /// With "domain name" present, the slice starts 9 characters after it. Otherwise it starts
        /// at 0. The slice ends just before the next "Domain" from that point. For example,
        /// "ABCDomain" gives a start of 1 and an end of 3, so Substring(0, 3) returns "ABC". If no
        /// end is found, the length is negative, so the result is logged and empty.
        /// </summary>
        public static string GetDomainName(string? wmiValue)
        {
            try
            {
                var startingChar = wmiValue!.CaseInsensitiveContains("domain name")
                    ? wmiValue.IndexOf("domain name", StringComparison.InvariantCultureIgnoreCase) + 9 + 1
                    : 1;
                var endingChar = wmiValue.IndexOf("Domain", startingChar - 1, StringComparison.InvariantCultureIgnoreCase);
                return wmiValue.Substring(startingChar - 1, endingChar - startingChar + 1);
            }
            catch
            {
                Logger.LogSection(
                    LogSection.SAU,
                    LogLevel.Warning,
                    "Unable to find domain name from WMI input string: " + wmiValue);

                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the same slicing as GetGroupName, so for any given input both methods return the
        /// same string.
        /// </summary>
        public static string GetUsername(string? wmiValue)
        {
            try
            {
                var offset = Convert.ToInt32(wmiValue!.IndexOf("Domain", StringComparison.InvariantCultureIgnoreCase) + 8 + 1);
                return wmiValue.Substring(offset - 1, wmiValue.Length - offset);
            }
            catch
            {
                Logger.LogSection(
                    LogSection.SAU,
                    LogLevel.Warning,
                    "Unable to find username from WMI input string: " + wmiValue);

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns 2 when the text contains "Win32_Group", using a case-sensitive current-culture
        /// search, and 1 otherwise. Null input throws here because there is no catch.
        /// </summary>
        public static int GetAccountType(string? wmiValue)
        {
            return wmiValue!.IndexOf("Win32_Group", StringComparison.CurrentCulture) != -1 ? 2 : 1;
        }

        /// <summary>
        /// Returns default(T) for a null object, a null value, a missing property, or a failed
        /// cast. Unboxing needs the exact type, so reading a uint property as int returns 0, which
        /// looks the same as a real zero.
        /// </summary>
        public static T? GetPropertyValue<T>(ManagementBaseObject? managementObject, string propertyName)
        {
            try
            {
                var propertyValue = managementObject?.GetPropertyValue(propertyName);
                return propertyValue == null ? default(T) : (T)propertyValue;
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
