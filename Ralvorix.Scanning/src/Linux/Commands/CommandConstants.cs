namespace Ralvorix.Scanning.Linux.Commands
{
    /// <summary>
    /// The LVM reports VolumeCommands runs, as JSON with the columns the volume DTOs read. They run
    /// inside single quotes, so they hold none.
    /// </summary>
    public static class CommandConstants
    {
        public const string LvsCommandWithColumns = "lvs --reportformat json --units b --nosuffix -o vg_name,lv_path,lv_uuid,lv_dm_path,lv_size,lv_kernel_major,lv_kernel_minor,lv_time";
        public const string PvsCommandWithColumns = "pvs --reportformat json --units b --nosuffix -o vg_name,pv_name,pv_uuid,pv_size,pv_free,pv_used,pv_in_use";
        public const string VgsCommandWithColumns = "vgs --reportformat json --units b --nosuffix -o vg_name,vg_uuid,vg_size,vg_free,vg_permissions,vg_extendable,vg_fmt";
    }
}
