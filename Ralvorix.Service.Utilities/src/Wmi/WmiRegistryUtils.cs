/*
 * Reads the Windows registry of the machine behind a management scope by calling methods of the
 * WMI StdRegProv class. Each public method binds a ManagementClass to scopeDisposer.Scope and
 * registers the WMI objects it creates with that disposer, so they live until the caller disposes
 * it. EnumerateRegistryValues produces WmiRegistryValue descriptors that can be passed straight to
 * GetRegistryValue or GetRegistryValues. Those methods pick the StdRegProv getter from each
 * descriptor's Type through RegTypeConversions. The methods handle failures differently:
 * enumeration logs and rethrows, a single read logs and returns null, and a batch read skips the
 * values that fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using Ralvorix.Service.Logging;

namespace Ralvorix.Service.Utilities.Wmi
{
    public static class WmiRegistryUtils
    {
        /// <summary>
        /// Maps each supported registry type to the StdRegProv getter to invoke and the output
        /// property holding the data. A type not listed here makes containedFunc return null
        /// without calling WMI.
        /// </summary>
        private static readonly Dictionary<RegType, RegistryTypeMapping> RegTypeConversions = new Dictionary<RegType, RegistryTypeMapping>
        {
            [RegType.REG_SZ] = new RegistryTypeMapping("GetStringValue", "sValue"),
            [RegType.REG_EXPAND_SZ] = new RegistryTypeMapping("GetExpandedStringValue", "sValue"),
            [RegType.REG_MULTI_SZ] = new RegistryTypeMapping("GetMultiStringValue", "sValue"),
            [RegType.REG_DWORD] = new RegistryTypeMapping("GetDWORDValue", "uValue"),
            [RegType.REG_QWORD] = new RegistryTypeMapping("GetQWORDValue", "uValue"),
            [RegType.REG_BINARY] = new RegistryTypeMapping("GetBinaryValue", "uValue")
        };

        /// <summary>
        /// Calls StdRegProv.EnumKey for one key under the chosen hive and returns the names of its
        /// direct subkeys. Failures are logged and rethrown.
        /// </summary>
        public static List<string> EnumerateRegistryKeys(string registryKey, ManagementScopeDisposer scopeDisposer, RegHive regHive = RegHive.HKEY_LOCAL_MACHINE)
        {
            const string ENUMERATE_KEYS = "EnumKey";
            try
            {
                ManagementClass registryClass = new ManagementClass(scopeDisposer.Scope, new ManagementPath("StdRegProv"), null!);
                scopeDisposer.AddToDisposeList(registryClass);

                ManagementBaseObject inParams = registryClass.GetMethodParameters(ENUMERATE_KEYS);
                scopeDisposer.AddToDisposeList(inParams);
                // The enum value is passed directly as hDefKey, so RegHive's numeric values must
                // be the hive handles StdRegProv expects.
                inParams["hDefKey"] = regHive;
                inParams["sSubKeyName"] = registryKey;

                ManagementBaseObject outParams = registryClass.InvokeMethod(ENUMERATE_KEYS, inParams, null!);
                scopeDisposer.AddToDisposeList(outParams);
                // ReturnValue is not read. When outParams is null or has no sNames value, the
                // result is an empty list rather than null.
                return ((string[])outParams?.Properties["sNames"].Value)?.ToList() ?? new List<string>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.WMtools, LogLevel.ErrorLabel, ex, "Error reading subkeys of registry Keu \"" + registryKey + "\"");
                throw;
            }
        }

        /// <summary>
        /// Calls StdRegProv.EnumValues and pairs each value name with its type in a descriptor that
        /// also carries the hive and key. The result can be fed to GetRegistryValue or
        /// GetRegistryValues. Failures are logged and rethrown.
        /// </summary>
        public static List<WmiRegistryValue> EnumerateRegistryValues(string registryKey, ManagementScopeDisposer scopeDisposer, RegHive regHive = RegHive.HKEY_LOCAL_MACHINE)
        {
            const string ENUMERATE_VALUES = "EnumValues";
            try
            {
                var registryClass = new ManagementClass(scopeDisposer.Scope, new ManagementPath("StdRegProv"), null!);
                scopeDisposer.AddToDisposeList(registryClass);

                ManagementBaseObject inParams = registryClass.GetMethodParameters(ENUMERATE_VALUES);
                inParams["hDefKey"] = regHive;
                inParams["sSubKeyName"] = registryKey;

                ManagementBaseObject outParams = registryClass.InvokeMethod(ENUMERATE_VALUES, inParams, null!);
                scopeDisposer.AddToDisposeList(inParams);
                scopeDisposer.AddToDisposeList(outParams);

                // sNames is cast directly, so a non-string[] value throws InvalidCastException and
                // goes to the catch. Types uses 'as', so a wrong or missing value becomes an empty
                // array.
                string[] valueNames = (string[])(outParams?.Properties["sNames"].Value) ?? Array.Empty<string>();
                int[] valueTypes = (outParams?.Properties["Types"].Value as int[]) ?? Array.Empty<int>();

                List<WmiRegistryValue> result = new List<WmiRegistryValue>();

                // Names and types are paired by position, so they are only used when the counts
                // agree. For example, three names with Types missing gives 3 against 0, and the
                // method returns an empty list instead of a partial one.
                if(valueNames.Length == valueTypes.Length)
                {
                    // The raw integer from WMI is cast to RegType without checking. A type number
                    // absent from RegTypeConversions later reads back as null.
                    IEnumerable<WmiRegistryValue> zip = valueNames.Zip(valueTypes, (name, type) => new WmiRegistryValue(regHive, registryKey, name, (RegType)type));
                    result.AddRange(zip);
                }

                return result;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.WMtools, LogLevel.ErrorLabel, ex, "Error reading registry key \"" + registryKey + "\"");
                throw;
            }
        }

        /// <summary>
        /// Reads one value. The input parameter object is created from the REG_SZ getter's
        /// signature and reused for whichever getter containedFunc picks. This works because the
        /// StdRegProv Get*Value methods take the same hDefKey, sSubKeyName and sValueName inputs.
        /// Null is returned for an exception, an unmapped type or a nonzero ReturnValue, so a null
        /// result does not tell these cases apart.
        /// </summary>
        public static object? GetRegistryValue(WmiRegistryValue value, ManagementScopeDisposer scopeDisposer)
        {
            try
            {
                ManagementClass registryClass = new ManagementClass(scopeDisposer.Scope, new ManagementPath("StdRegProv"), null!);
                scopeDisposer.AddToDisposeList(registryClass);

                ManagementBaseObject inParams = registryClass.GetMethodParameters(RegTypeConversions[RegType.REG_SZ].MethodName);
                scopeDisposer.AddToDisposeList(inParams);
                inParams["hDefKey"] = value.RegHive;
                inParams["sSubKeyName"] = value.RegistryKey;
                inParams["sValueName"] = value.Name;

                object? result = containedFunc(value.Type, registryClass, inParams, out ManagementBaseObject? outParams);
                scopeDisposer.AddToDisposeList(outParams);
                return result;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.WMtools, LogLevel.ErrorLabel, ex, "Error reading registry value \"" + value.Name + "\" of key \"" + value.RegistryKey + "\"");
                return null;
            }
        }

        /// <summary>
        /// Reads many values through a single ManagementClass. A value whose read throws is logged
        /// and left out of the dictionary, so the result can have fewer entries than the input.
        /// Descriptors compare equal on hive, key and name only. If two inputs differ only in Type,
        /// the second dict.Add throws and is logged, and the first result is kept.
        /// </summary>
        public static Dictionary<WmiRegistryValue, object?> GetRegistryValues(IReadOnlyCollection<WmiRegistryValue> values, ManagementScopeDisposer scopeDisposer)
        {
            ManagementClass registryClass = new ManagementClass(scopeDisposer.Scope, new ManagementPath("StdRegProv"), null!);
            scopeDisposer.AddToDisposeList(registryClass);

            var dict = new Dictionary<WmiRegistryValue, object?>(values.Count);

            try
            {
                foreach (WmiRegistryValue value in values)
                {
                    try
                    {
                        var inParams = registryClass.GetMethodParameters(RegTypeConversions[RegType.REG_SZ].MethodName);
                        scopeDisposer.AddToDisposeList(inParams);
                        inParams["hDefKey"] = value.RegHive;
                        inParams["sSubKeyName"] = value.RegistryKey;
                        inParams["sValueName"] = value.Name;

                        object? result = containedFunc(value.Type, registryClass, inParams, out ManagementBaseObject? outParams);
                        dict.Add(value, result);
                        scopeDisposer.AddToDisposeList(outParams);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogSection(LogSection.WMtools, LogLevel.ErrorLabel, ex, "Error reading registry value \"" + value.Name + "\" of key \"" + value.RegistryKey + "\"");
                    }
                }

                return dict;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Shared by both read methods. It invokes the mapped getter and returns its data, or null
        /// when the type is unmapped, outParams is null, or ReturnValue is not 0. outParams is set
        /// whenever the invoke returned, even on a nonzero ReturnValue, so callers can register it
        /// for disposal.
        /// </summary>
        private static object? containedFunc(RegType regType, ManagementClass registryClass, ManagementBaseObject inParams, out ManagementBaseObject? outParams)
        {
            object? result = default;
            outParams = default;
            if(RegTypeConversions.TryGetValue(regType, out RegistryTypeMapping conversion))
            {
                outParams = registryClass.InvokeMethod(conversion.MethodName, inParams, null!);
                if(outParams != null && Convert.ToUInt32(outParams["ReturnValue"]) == 0)
                {
                    object? v = outParams[conversion.ResultName];
                    // Binary data is passed through 'as byte[]', so anything else becomes null.
                    // Every other mapped type returns the output property object exactly as WMI
                    // supplied it.
                    if(regType == RegType.REG_BINARY)
                    {
                        result = v as byte[];
                    }
                    else
                    {
                        result = v;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Immutable pair holding a StdRegProv getter name and the output property it fills.
        /// </summary>
        private sealed class RegistryTypeMapping
        {
            public RegistryTypeMapping(string methodName, string resultName)
            {
                MethodName = methodName;
                ResultName = resultName;
            }

            public string MethodName { get; private set; }
            public string ResultName { get; private set; }
        }
    }

    /// <summary>
    /// Identifies one registry value by hive, key and name. Type is carried along for choosing the
    /// getter but is left out of equality and hashing. Two descriptors that differ only in Type are
    /// therefore equal and clash as dictionary keys. String comparison is ordinal and
    /// case-sensitive, so "Run" and "run" are different values.
    /// </summary>
    public struct WmiRegistryValue : IEquatable<WmiRegistryValue>
    {
        public WmiRegistryValue(RegHive regHive, string registryKey, string name, RegType type)
        {
            RegHive = regHive;
            RegistryKey = registryKey;
            Name = name;
            Type = type;
        }

        public RegHive RegHive { get; set; }
        public string RegistryKey { get; set; }
        public string Name { get; set; }
        public RegType Type { get; set; }

        public bool Equals(WmiRegistryValue other) => RegHive == other.RegHive && RegistryKey == other.RegistryKey && Name == other.Name;
        public override bool Equals(object? obj)
        {
            if(obj is WmiRegistryValue v)
            {
                return Equals(v);
            }

            return false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes hive, key and name with the multiplier 397. Because * binds tighter than
                // ^, this computes ((hive*397) ^ keyHash) * 397 ^ nameHash. unchecked lets the
                // products wrap around instead of throwing. A null key or name adds 0, which stays
                // consistent with Equals, where two nulls compare equal.
                return (((int)RegHive * 397) ^ (RegistryKey != null ? RegistryKey.GetHashCode() : 0)) * 397 ^ (Name != null ? Name.GetHashCode() : 0);
            }
        }
    }
}
