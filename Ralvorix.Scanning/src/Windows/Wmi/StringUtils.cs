namespace Ralvorix.Scanning.Windows.Wmi
{
    /// <summary>
    /// WMI namespace paths the SQL Server scan connects to.
    /// </summary>
    public static class StringUtils
    {
        public static string GetRootCimV2Path()
        {
            return @"root\cimv2";
        }

        /// <summary>
        /// The namespace holding the registry provider (StdRegProv).
        /// </summary>
        public static string GetHkeyLocalMachinePath()
        {
            return @"root\default";
        }
    }
}
