/*
 * Names the StdRegProv methods that list subkeys and read DWORD and string values, with their
 * parameter names.
 */
namespace Ralvorix.Scanning.Windows.MsStore.Constants
{
    /// <summary>
    /// The StdRegProv class, its methods and their parameter names.
    /// </summary>
    internal static class WmiConstants
    {
        public const string STDREG_PROV_CLASS = "StdRegProv";
        public const string STDREG_PROV_ENUM_KEY = "EnumKey";
        public const string STDREG_PROV_GET_DWORD = "GetDWORDValue";
        public const string STDREG_PROV_GET_STRING = "GetStringValue";
        /// <summary>
        /// hDefKey takes the numeric hive handle; sNames and uValue come back as outputs, and
        /// ReturnValue is zero on success.
        /// </summary>
        public const string PARAM_HIVE = "hDefKey";
        public const string PARAM_KEY_NAME = "sSubKeyName";
        public const string PARAM_VALUE_NAME = "sValueName";
        public const string PARAM_SUB_KEYS = "sNames";
        public const string PARAM_UVALUE = "uValue";
        public const string RET_VALUE = "ReturnValue";
    }
}
