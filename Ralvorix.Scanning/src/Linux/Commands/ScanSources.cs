/*
 * Holds log texts for the user, logon and volume command classes. There are two classes named
 * Linux: a top-level one, and one nested in ScanSources. Each text must sit in the class its
 * callers reach, because a text added to one is not visible through the other.
 */
namespace Ralvorix.Scanning.Linux.Commands
{
    /// <summary>
    /// Log texts of the user, logon and volume commands, under the name their callers use
    /// (Linux.X); ScanSources.Linux holds the one they call through ScanSources.
    /// </summary>
    public static class Linux
    {
        /// <summary>
        /// Each value is plain text naming the command method and ending in "called.", so a log
        /// line records which getter ran.
        /// </summary>
        public const string Discovery_LinuxCommands_UserCommands_GetUsersWithCatPasswd_called_ = "UserCommands.GetUsersWithCatPasswd called.";
        public const string Discovery_LinuxCommands_UserCommands_GetUserUidMinMax_called_ = "UserCommands.GetUserUidMinMax called.";
        public const string Discovery_LinuxCommands_UserLogonCommands_GetUsersWithLastLog_called_ = "UserLogonCommands.GetUsersWithLastLog called.";
        public const string Discovery_LinuxCommands_VolumeCommands_GetLogicalVolumesWithLvs_called_ = "VolumeCommands.GetLogicalVolumesWithLvs called.";
        public const string Discovery_LinuxCommands_VolumeCommands_GetPhysicalVolumesWithPvs_called_ = "VolumeCommands.GetPhysicalVolumesWithPvs called.";
        public const string Discovery_LinuxCommands_VolumeCommands_GetVolumeGroupsWithVgs_called_ = "VolumeCommands.GetVolumeGroupsWithVgs called.";
        /// <summary>
        /// The HAL lookups get one text per property getter (names, type, size, mounted, path,
        /// mount point, label), so the log shows which property was queried.
        /// </summary>
        public const string Discovery_LinuxCommands_VolumeCommands_GetVolumeNamesWithHalFindByProperty_called_ = "VolumeCommands.GetVolumeNamesWithHalFindByProperty called.";
        public const string Discovery_LinuxCommands_VolumeCommands_GetTypeWithHalGetProperty_called_ = "VolumeCommands.GetTypeWithHalGetProperty called.";
        public const string Discovery_LinuxCommands_VolumeCommands_GetSizeWithHalGetProperty_called_ = "VolumeCommands.GetSizeWithHalGetProperty called.";
        public const string Discovery_LinuxCommands_VolumeCommands_GetMountedWithHalGetProperty_called_ = "VolumeCommands.GetMountedWithHalGetProperty called.";
        public const string Discovery_LinuxCommands_VolumeCommands_GetPathWithHalGetProperty_called_ = "VolumeCommands.GetPathWithHalGetProperty called.";
        public const string Discovery_LinuxCommands_VolumeCommands_GetMountPointWithHalGetProperty_called_ = "VolumeCommands.GetMountPointWithHalGetProperty called.";
        public const string Discovery_LinuxCommands_VolumeCommands_GetLabelWithHalGetProperty_called_ = "VolumeCommands.GetLabelWithHalGetProperty called.";
    }

    /// <summary>
    /// This outer class only holds the nested Linux class, which is reached as ScanSources.Linux.X.
    /// That is a different type from the top-level Linux above.
    /// </summary>
    public static class ScanSources
    {
        public static class Linux
        {
            /// <summary>
            /// Worded as a question, since it marks the HAL availability check, not a getter call.
            /// </summary>
            public const string CommonInfo_LinuxCommands_VolumeCommands_IsHalAvailable_IsHalAv = "VolumeCommands.IsHalAvailable: is HAL available?";
        }
    }
}
