// Stand-in for WMI's registry provider (StdRegProv): its read methods, answered from Mono's
// registry (Microsoft.Win32.Registry) with WMI's in- and out-parameter names and return codes.
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace System.Management
{
    internal static class StdRegProv
    {
        internal const string ClassName = "StdRegProv";

        const uint Success = 0;
        const uint FileNotFound = 2;
        const uint TypeMismatch = 0x80041005;

        /// <summary>
        /// One in-parameter object serves every method: hDefKey, sSubKeyName, sValueName.
        /// </summary>
        internal static ManagementBaseObject InParameters(string methodName) =>
            new ManagementBaseObject("__PARAMETERS", new Dictionary<string, object>
            {
                ["hDefKey"] = 0x80000002u,
                ["sSubKeyName"] = null,
                ["sValueName"] = null,
            });

        internal static ManagementBaseObject Invoke(string methodName, ManagementBaseObject inParameters)
        {
            if (inParameters == null) throw new ManagementException(ManagementStatus.InvalidParameter);
            var root = Hive(inParameters["hDefKey"]);
            var subKey = inParameters["sSubKeyName"] as string ?? "";
            var valueName = inParameters["sValueName"] as string ?? "";
            var result = new Dictionary<string, object>();
            using (var key = root.OpenSubKey(subKey))
            {
                result["ReturnValue"] = key == null ? FileNotFound : Read(methodName, key, valueName, result);
            }
            return new ManagementBaseObject("__PARAMETERS", result);
        }

        static uint Read(string methodName, RegistryKey key, string valueName, Dictionary<string, object> result)
        {
            switch (methodName)
            {
                case "EnumKey":
                    var keys = key.GetSubKeyNames();
                    result["sNames"] = keys.Length == 0 ? null : keys;
                    return Success;
                case "EnumValues":
                    var names = key.GetValueNames().Where(n => n != "").ToArray();
                    result["sNames"] = names.Length == 0 ? null : names;
                    result["Types"] = names.Length == 0 ? null : names.Select(n => (int)key.GetValueKind(n)).ToArray();
                    return Success;
            }
            if (!key.GetValueNames().Contains(valueName)) return FileNotFound;
            var kind = key.GetValueKind(valueName);
            var raw = key.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
            switch (methodName)
            {
                case "GetStringValue" when kind == RegistryValueKind.String || kind == RegistryValueKind.ExpandString:
                    result["sValue"] = raw;
                    return Success;
                case "GetExpandedStringValue" when kind == RegistryValueKind.String || kind == RegistryValueKind.ExpandString:
                    result["sValue"] = Environment.ExpandEnvironmentVariables((string)raw);
                    return Success;
                case "GetMultiStringValue" when kind == RegistryValueKind.MultiString:
                    result["sValue"] = raw;
                    return Success;
                case "GetDWORDValue" when kind == RegistryValueKind.DWord:
                    result["uValue"] = unchecked((uint)Convert.ToInt32(raw));
                    return Success;
                case "GetQWORDValue" when kind == RegistryValueKind.QWord:
                    result["uValue"] = unchecked((ulong)Convert.ToInt64(raw));
                    return Success;
                case "GetBinaryValue" when kind == RegistryValueKind.Binary:
                    result["uValue"] = raw;
                    return Success;
                case "GetStringValue":
                case "GetExpandedStringValue":
                case "GetMultiStringValue":
                case "GetDWORDValue":
                case "GetQWORDValue":
                case "GetBinaryValue":
                    return TypeMismatch;
                default:
                    // Only the read methods above exist here. StdRegProv's write and access
                    // methods, such as CreateKey, SetStringValue or CheckAccess, throw
                    // InvalidMethod here instead of acting on the registry.
                    throw new ManagementException(ManagementStatus.InvalidMethod);
            }
        }

        /// <summary>
        /// hDefKey as WMI takes it: HKEY_CLASSES_ROOT 0x80000000 … HKEY_CURRENT_CONFIG 0x80000005.
        /// </summary>
        static RegistryKey Hive(object hDefKey)
        {
            switch (Convert.ToInt64(hDefKey) & 0xFFFFFFFF)
            {
                case 0x80000000: return Registry.ClassesRoot;
                case 0x80000001: return Registry.CurrentUser;
                case 0x80000002: return Registry.LocalMachine;
                case 0x80000003: return Registry.Users;
                case 0x80000005: return Registry.CurrentConfig;
                default: throw new ManagementException(ManagementStatus.InvalidParameter);
            }
        }
    }
}
