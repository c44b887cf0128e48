/*
 * Wraps System.Management calls for running WMI queries and reading the registry through the
 * StdRegProv class, plus parsers for WMI text values. Queries run forward-only with a timeout that
 * is either passed in or read once from settings and cached; query failures are logged and return
 * null instead of throwing. Registry reads open a root\cimv2 scope through
 * ManagementScopeDisposer. GetRegistryValueWithWmi first asks GetValueType for the value's type
 * via EnumValues, then calls the StdRegProv getter for that type. The account helpers cut the
 * quoted Domain and Name fields out of WMI strings by index arithmetic.
 */
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Converters.Dates;
using Ralvorix.Service.Utilities.Exceptions;
using Ralvorix.Service.Utilities.Strings;
using System.Diagnostics;
using System.Globalization;
using System.Management;

namespace Ralvorix.Service.Utilities.Wmi;

public static class WmiUtils
{
    /// <summary>
    /// Escapes a value for a quoted WQL string: backslashes and single quotes get a backslash.
    /// </summary>
    public static string EscapeWqlString(this string value)
    {
        // A null value returns null. Backslashes are doubled before quotes are escaped, so the
        // backslash added in front of a quote is not doubled again: O'Brien becomes O\'Brien, not
        // O\\'Brien.
        return value?.Replace("\\", "\\\\").Replace("'", "\\'");
    }

    /// <summary>
    /// Cached timeout; null means the setting has not been read yet.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static TimeSpan? _queryTimeoutInSettingsOrDefaultTo15Minutes;

    public static TimeSpan GetQueryTimeoutFromSettingsOrDefaultTo15Minutes()
    {
        // The setting is read only on the first call, so later changes to it are not picked up.
        if (!_queryTimeoutInSettingsOrDefaultTo15Minutes.HasValue)
        {
            // 15.0 is passed as the fallback; the value is in minutes, so 0.5 gives 30 seconds.
            var minutes = ConfigurationReader.GetDoubleSetting("QueryTimeoutInMinutes", 15.0);
            _queryTimeoutInSettingsOrDefaultTo15Minutes = TimeSpan.FromMinutes(minutes);
        }

        return _queryTimeoutInSettingsOrDefaultTo15Minutes.Value;
    }

    /// <summary>
    /// Builds a scope for another namespace on the same connection by lowercasing the given scope's
    /// path and swapping root\cimv2 for path. For example, \\host\root\cimv2 with path root\default
    /// becomes \\host\root\default. The replacement keeps the casing of path.
    /// </summary>
    public static ManagementScope? GetScope(string path, ManagementScope scope, ConnectionOptions connectionOptions,
        bool packetPrivacy = false, bool reuseScope = false)
    {
        var replace = scope.Path.Path.ToLowerInvariant()
            .Replace("root\\cimv2", path);
        // The existing scope is returned only when reuse is asked for, the namespace is unchanged
        // (ignoring case) and the scope is already connected.
        if (reuseScope && replace.CaseInsensitiveEquals(scope.Path.Path) && scope.IsConnected) return scope;
        // This sets the caller's ConnectionOptions object, so later uses of that same object keep
        // PacketPrivacy.
        if (packetPrivacy) connectionOptions.Authentication = AuthenticationLevel.PacketPrivacy;

        var managementScope = new ManagementScope(replace, connectionOptions);
        try
        {
            // A failed Connect is not rethrown, and the unconnected scope is still returned.
            // Errors about an invalid namespace are not logged; all other errors are logged at
            // Info.
            managementScope.Connect();
        }
        catch (Exception ex)
        {
            if (!ex.Message.CaseInsensitiveContains("Invalid namespace "))
            {
                Logger.LogSection(
                    LogSection.Automation_Library,
                    LogLevel.Info,
                    "Unable to connect to " + replace + ": " + ex.Message
                );
            }
        }

        return managementScope;
    }

    /// <summary>
    /// Runs the query and wraps each result in a WmiResultDictionary. ToList reads every result
    /// before the searcher is disposed at the end of the method. Returns null on any failure.
    /// </summary>
    public static List<WmiResultDictionary>? GetForwardOnlyObjectCollection(string query,
        ManagementScope? scope, bool force32Bit = false, double? timeOutInMinutes = null, string? IgnoreInvalidNamespaceExceptionOnPath = null)
    {
        using var searcher = new ManagementObjectDisposer();
        // ReturnImmediately with Rewindable off gives a forward-only enumeration that can be read
        // only once. An explicit timeOutInMinutes overrides the cached setting.
        var enumerationOptions = new System.Management.EnumerationOptions
        {
            ReturnImmediately = true,
            Rewindable = false,
            Timeout = timeOutInMinutes.HasValue ? TimeSpan.FromMinutes(timeOutInMinutes.Value) : GetQueryTimeoutFromSettingsOrDefaultTo15Minutes()
        };
        if (force32Bit)
        {
            // These WMI context values ask for the 32-bit provider, and __RequiredArchitecture
            // makes that view mandatory instead of a preference.
            enumerationOptions.Context.Add("__ProviderArchitecture", 32);
            enumerationOptions.Context.Add("__RequiredArchitecture", true);
        }

        try
        {
            return searcher.Get(query, scope, enumerationOptions).Select(e =>
            {
                return new WmiResultDictionary(e);
            }).ToList();
        }
        catch (Exception ex)
        {
            // The warning is skipped only when all three checks hold: an ignore path was given,
            // the message mentions an invalid namespace, and the scope path contains the ignore
            // text. Null is returned in every case.
            if (IgnoreInvalidNamespaceExceptionOnPath == null ||
               !ex.Message.CaseInsensitiveContains("Invalid namespace ") ||
               !scope.Path.ToString().CaseInsensitiveContains(IgnoreInvalidNamespaceExceptionOnPath))
            {
                Logger.LogSection(LogSection.Automation_Library, LogLevel.Warning, ex, 
                                  "Couldn't connect to a namespace."
                );
            }
        }
        return null;
    }

    /// <summary>
    ///     Retrieves list of WMI instances by query
    /// </summary>
    /// <param name="query">WMI query (SELECT * from xxx)</param>
    /// <param name="scope">Connection for the query</param>
    [Obsolete]
    public static ManagementObjectCollection? GetForwardOnlyObjectCollectionLegacy(string query, ManagementScope? scope,
        bool force32Bit = false, double? timeOutInMinutes = null, string? IgnoreInvalidNamespaceExceptionOnPath = null)
    {
        using var managementObjectSearcher = new ManagementObjectSearcher(scope, new ObjectQuery(query));
        managementObjectSearcher.Options.ReturnImmediately = true;
        managementObjectSearcher.Options.Rewindable = false;
        // Same timeout rule as GetForwardOnlyObjectCollection: explicit minutes first, otherwise
        // the cached setting.
        managementObjectSearcher.Options.Timeout = timeOutInMinutes.HasValue ? TimeSpan.FromMinutes(timeOutInMinutes.Value) : GetQueryTimeoutFromSettingsOrDefaultTo15Minutes();

        if (force32Bit)
        {
            managementObjectSearcher.Options.Context.Add("__ProviderArchitecture", 32);
            managementObjectSearcher.Options.Context.Add("__RequiredArchitecture", true);
        }

        try
        {
            return managementObjectSearcher.Get();
        }
        catch (Exception ex)
        {
            if (IgnoreInvalidNamespaceExceptionOnPath == null ||
               !ex.Message.CaseInsensitiveContains("Invalid namespace ") ||
               !scope.Path.ToString().CaseInsensitiveContains(IgnoreInvalidNamespaceExceptionOnPath))
            {
               Logger.LogSection(LogSection.Automation_Library, LogLevel.Warning, ex, 
               "Couldn't connect to a namespace."
               );
            }
        }
        return null;
    }

    /// <summary>
    /// Lists the names of subkeys under registryKey through the StdRegProv EnumKey method. Returns
    /// an empty list when the scope reports an error and null when the result has no sNames. Other
    /// failures are logged and rethrown.
    /// </summary>
    public static List<string>? GetRegistryKeysWithWmi(string registryKey, ManagementScope scope,
        ConnectionOptions connectionOptions, RegHive regHive = RegHive.HKEY_LOCAL_MACHINE,
        bool reuseScope = false)
    {
        ManagementBaseObject? managementBaseObject = null;
        ManagementBaseObject? result = null;
        using (var scopeDisposer =
               new ManagementScopeDisposer(@"root\cimv2", scope, connectionOptions, reuseScope: reuseScope))
        {
            if (scopeDisposer.Error) return new List<string>();

            try
            {
                using var managementClass = new ManagementClass(scopeDisposer.Scope, new ManagementPath("StdRegProv"),
                    null);
                using (managementBaseObject = managementClass.GetMethodParameters("GetStringValue"))
                {
                    // The RegHive enum value is passed as the hDefKey argument of the StdRegProv
                    // method.
                    managementBaseObject["hDefKey"] = regHive;
                    managementBaseObject["sSubKeyName"] = registryKey;
                    using (result = managementClass.InvokeMethod("EnumKey", managementBaseObject, null))
                    {
                        return ((string[]?)result?.Properties["sNames"].Value)?.ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(
                    LogSection.Automation_Library,
                    LogLevel.Warning,
                    ex,
                    "Failed to get Register Key with WMI: " + registryKey + " with WMI"
                );
                throw;
            }
            finally
            {
                managementBaseObject?.Dispose();
                result?.Dispose();
            }
        }
    }

    /// <summary>
    /// Same flow as GetRegistryKeysWithWmi, but it calls EnumValues, so the list holds the value
    /// names under the key instead of the subkey names.
    /// </summary>
    public static List<string>? GetRegistryValuesWithWmi(string registryKey, ManagementScope scope,
        ConnectionOptions connectionOptions, RegHive regHive = RegHive.HKEY_LOCAL_MACHINE, bool reuseScope = false)
    {
        ManagementBaseObject? managementBaseObject = null;
        ManagementBaseObject? result = null;
        using (var scopeDisposer =
               new ManagementScopeDisposer(@"root\cimv2", scope, connectionOptions, reuseScope: reuseScope))
        {
            if (scopeDisposer.Error) return new List<string>();

            try
            {
                using var managementClass = new ManagementClass(scopeDisposer.Scope, new ManagementPath("StdRegProv"),
                    null);
                using (managementBaseObject = managementClass.GetMethodParameters("GetStringValue"))
                {
                    managementBaseObject["hDefKey"] = regHive;
                    managementBaseObject["sSubKeyName"] = registryKey;
                    using (result = managementClass.InvokeMethod("EnumValues", managementBaseObject, null))
                    {
                        return ((string[]?)result?.Properties["sNames"].Value)?.ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(
                    LogSection.Automation_Library,
                    LogLevel.Warning,
                    ex,
                    "Failed to get Register value with WMI: " + registryKey + " with WMI"
                );
                throw;
            }
            finally
            {
                managementBaseObject?.Dispose();
                result?.Dispose();
            }
        }
    }

    /// <summary>
    ///     Return the value of a registry key
    /// </summary>
    /// <param name="registryKey">The key to open</param>
    /// <param name="registryValue">The value to retrieve</param>
    /// <param name="regHive">Holds the top level structure in the Windows registry.</param>
    public static object? GetRegistryValueWithWmi(string registryKey, string registryValue, ManagementScope scope,
        ConnectionOptions connectionOptions, RegHive regHive = RegHive.HKEY_LOCAL_MACHINE, bool reuseScope = false,
        bool showErrors = true)
    {
        ManagementBaseObject? result = null;
        ManagementBaseObject? managementBaseObject = null;

        using var scopeDisposer =
            new ManagementScopeDisposer(@"root\cimv2", scope, connectionOptions, reuseScope: reuseScope);
        if (scopeDisposer.Error) return null;

        using var managementClass = new ManagementClass(scopeDisposer.Scope, new ManagementPath("StdRegProv"), null);
        try
        {
            result = null;
            managementBaseObject = null;
            // The type is looked up first because each registry type has its own StdRegProv getter
            // and output property. If the value does not exist, GetValueType throws, and the catch
            // below turns that into null.
            var type = GetValueType(managementClass, regHive, registryKey, registryValue);
            managementBaseObject = managementClass.GetMethodParameters("GetStringValue");
            managementBaseObject["hDefKey"] = regHive;
            managementBaseObject["sSubKeyName"] = registryKey;
            managementBaseObject["sValueName"] = registryValue;
            object? regValue = null;
            switch (type)
            {
                case RegType.REG_SZ: //Get String value from registry
                    result = managementClass.InvokeMethod("GetStringValue", managementBaseObject, null);
                    // A ReturnValue of 0 means success; any other code leaves regValue null.
                    // String types come back in sValue, and numeric and binary types in uValue.
                    if (Convert.ToUInt32(result["ReturnValue"]) == 0U) regValue = result["sValue"];

                    break;
                case RegType.REG_EXPAND_SZ: //Get expanded String value from registry
                    result = managementClass.InvokeMethod("GetExpandedStringValue", managementBaseObject, null);
                    if (Convert.ToUInt32(result["ReturnValue"]) == 0U) regValue = result["sValue"];

                    break;
                case RegType.REG_MULTI_SZ: //Get multiple string(s) value from registry
                    result = managementClass.InvokeMethod("GetMultiStringValue", managementBaseObject, null);
                    if (Convert.ToUInt32(result["ReturnValue"]) == 0U) regValue = result["sValue"];

                    break;
                case RegType.REG_DWORD: //Get decimal value from registry
                    result = managementClass.InvokeMethod("GetDWORDValue", managementBaseObject, null);
                    if (Convert.ToUInt32(result["ReturnValue"]) == 0U) regValue = result["uValue"];

                    break;
                case RegType.REG_QWORD: //Get 64 bit decimal value from registry
                    result = managementClass.InvokeMethod("GetQWORDValue", managementBaseObject, null);
                    // For QWORD values, ReturnValue is converted and compared as a 64-bit number.
                    if (Convert.ToUInt64(result["ReturnValue"]) == 0UL) regValue = result["uValue"];

                    break;
                case RegType.REG_BINARY: //Get binary value from registry
                    result = managementClass.InvokeMethod("GetBinaryValue", managementBaseObject, null);
                    // The as cast yields null when uValue is not a byte array.
                    if (Convert.ToUInt32(result["ReturnValue"]) == 0U) regValue = result["uValue"] as byte[];

                    break;
                default:
                    // Any type not listed here returns null without calling a getter.
                    return regValue;
            }

            return regValue;
        }
        catch (Exception ex)
        {
            // showErrors only turns off the log entry; null is returned either way.
            if (showErrors)
            {
                Logger.LogSection(
                    LogSection.Automation_Library,
                    LogLevel.Warning,
                    ex,
                    $"Failed to get Register value {registryValue} at key {registryKey} with WMI"
                );
            }
            return null;
        }
        finally
        {
            managementBaseObject?.Dispose();
            result?.Dispose();
        }
    }

    /// <summary>
    /// Calls EnumValues on the key and reads two parallel arrays, sNames and Types. It returns the
    /// type at the index of the first name that matches exactly. A non-zero ReturnValue or a
    /// missing name throws CustomException; every failure is logged and rethrown.
    /// </summary>
    public static RegType GetValueType(ManagementClass mc, RegHive hDefKey, string sSubKeyName, string sValueName)
    {
        ManagementBaseObject? managementBaseObject = null;
        ManagementBaseObject? result = null;
        try
        {
            using var baseObject1 = result = mc.GetMethodParameters("EnumValues");
            result["hDefKey"] = hDefKey;
            result["sSubKeyName"] = sSubKeyName;
            using var baseObject2 = managementBaseObject = mc.InvokeMethod("EnumValues", result, null);
            if (Convert.ToUInt32(managementBaseObject?["ReturnValue"]) != 0U)
                throw new CustomException("Method EnumValues failed");

            var stringArray = managementBaseObject?["sNames"] as string[];
            var intArray = managementBaseObject?["Types"] as int[];
            // When sNames is missing, comparing index with a null length is false, so the loop is
            // skipped and the code falls through to "ValueName not found".
            for (var index = 0; index < stringArray?.Length; ++index)
                if (stringArray[index] == sValueName && intArray != null)
                    return (RegType)intArray[index];

            throw new CustomException("ValueName not found");
        }
        catch (Exception ex)
        {
            Logger.LogSection(
                LogSection.Automation_Library,
                LogLevel.Warning,
                ex,
                $"Failed to get Register value type for {sValueName} at key {sSubKeyName} with WMI"
            );
            throw;
        }
        finally
        {
            result?.Dispose();
            managementBaseObject?.Dispose();
        }
    }

    /// <summary>
    /// Copies each listed property into a new dictionary keyed by the field name. A null object
    /// gives an empty dictionary. A repeated field name makes Add throw. After a successful mapping
    /// the passed object is disposed, so the caller must not use it afterwards.
    /// </summary>
    public static Dictionary<string, object> MapManagementObjectToDictionary(ManagementBaseObject? managementObject,
        IEnumerable<string> selectFields)
    {
        var result = new Dictionary<string, object>();
        if (managementObject == null)
        {
            return result;
        }
        foreach (var selectField in selectFields)
            result.Add(selectField, managementObject[selectField]);

        if (managementObject != null)
        {
            managementObject.Dispose();
        }
        return result;
    }

    public static DateTime WmiDateToDate(string input)
    {
        // Only the first 14 characters (yyyyMMddHHmmss) are parsed, so fractional seconds and the
        // UTC offset are dropped. Asterisks, which mark unspecified fields, become zeros. A string
        // that still fails to parse, for example one with month 00, returns
        // SqlDateNormalizer.MinDate.
        return DateTime.TryParseExact(input.Replace('*', '0').Left(14),
                   "yyyyMMddHHmmss",
                   CultureInfo.InvariantCulture,
                   DateTimeStyles.None,
                   out var dateTime)
            ? new SqlDateNormalizer().Convert(dateTime)
            : SqlDateNormalizer.MinDate;
    }

    public static string GetGroupName(string wmiValue)
    {
        try
        {
            // Skips the 6 chars of Name=", and the length drops one trailing quote.
            // E.g. for `Domain="D",Name="bob"`, IndexOf returns 11, so num is 18 and Substring(17,
            // 3) gives "bob". An absent marker gives start index 5.
            var num = Convert.ToInt32(
                wmiValue.IndexOf("Name=\"", StringComparison.InvariantCultureIgnoreCase) + 6 + 1);
            return wmiValue.Substring(num - 1, wmiValue.Length - num);
        }
        catch
        {
            Logger.LogSection(
                LogSection.Automation_Library,
                LogLevel.Warning,
                "Failed to GetGroupName from wmiValue: " + wmiValue
            );
            return string.Empty;
        }
    }

    public static string GetDomainName(string wmiValue)
    {
        try
        {
            // Starts 8 characters past the Domain=" match, or at 0 when absent; the length stops
            // before the closing quote and comma ahead of the Name=" match. E.g. for
            // `Domain="CORP",Name="x"`, num1 is 9 and num2 is 14, so Substring(8, 4) gives `CORP`.
            // Out-of-range results are caught and return empty.
            var num1 = wmiValue.CaseInsensitiveContains("Domain=\"")
                ? wmiValue.IndexOf("Domain=\"", StringComparison.InvariantCultureIgnoreCase) + 8 + 1
                : 1;
            var num2 = wmiValue.IndexOf("Name=\"", StringComparison.InvariantCultureIgnoreCase);
            return wmiValue.Substring(num1 - 1, num2 - num1 - 1);
        }
        catch
        {
            Logger.LogSection(
                LogSection.Automation_Library,
                LogLevel.Warning,
                "Failed to GetDomainName from wmiValue: " + wmiValue
            );
            return string.Empty;
        }
    }

    public static string GetUsername(string wmiValue)
    {
        try
        {
            // Uses the same arithmetic as GetGroupName: the result starts right after Name=" and
            // drops the last character.
            var num = Convert.ToInt32(
                wmiValue.IndexOf("Name=\"", StringComparison.InvariantCultureIgnoreCase) + 6 + 1);
            return wmiValue.Substring(num - 1, wmiValue.Length - num);
        }
        catch
        {
            Logger.LogSection(
                LogSection.Automation_Library,
                LogLevel.Warning,
                "Failed to GetUsername from wmiValue: " + wmiValue
            );
            return string.Empty;
        }
    }

    public static int GetAccountType(string wmiValue)
    {
        // Returns 2 when the text contains "LocalAccount" (case-sensitive, current culture) and 1
        // otherwise.
        return wmiValue.IndexOf("LocalAccount", StringComparison.CurrentCulture) == -1 ? 1 : 2;
    }

    /// <summary>
    /// Returns default(T) when the property is null, missing or not exactly of type T. For example,
    /// reading a property that holds a uint as int gives 0, because unboxing requires the exact
    /// type.
    /// </summary>
    public static T? GetPropertyValue<T>(ManagementBaseObject managementObject, string propertyName)
    {
        try
        {
            var propertyValue = managementObject.GetPropertyValue(propertyName);
            if (propertyValue == null) return default;
            return (T)propertyValue;
        }
        catch (Exception)
        {
            return default;
        }
    }
}
