/*
 * Holds the command texts that SystemCommands runs, one constant per tool invocation. This part of
 * the partial class declares only constants.
 */
namespace Ralvorix.Scanning.Linux.Commands;

/// <summary>
/// The commands that SystemCommands runs, one per getter.
/// </summary>
public partial class SystemCommands
{
    private const string NETWORK_NODE_NAME_WITH_UNAME_N_COMMAND = "uname -n";
    /// <summary>
    /// uname -s prints the kernel name.
    /// </summary>
    private const string KERNEL_NAME_WITH_UNAME_N_COMMAND = "uname -s";
    private const string KERNEL_RELEASE_WITH_UNAME_R_COMMAND = "uname -r";
    private const string KERNEL_VERSION_WITH_UNAME_V_COMMAND = "uname -v";
    private const string MACHINE_HARDWARE_NAME_WITH_UNAME_M_COMMAND = "uname -m";
    private const string UNAME_P_COMMAND = "uname -p";
    private const string UNAME_I_COMMAND = "uname -i";
    private const string OPERATING_SYSTEM_WITH_UNAME_O_COMMAND = "uname -o";
    // The kernel build line ("Linux version ... (gcc version ...)").
    private const string VERSION_WITH_CAT_ETC_VERSION_COMMAND = "cat /proc/version";
    /// <summary>
    /// The glob matches every release file under /etc, so the output can hold several files'
    /// contents one after another.
    /// </summary>
    private const string OS_RELEASE_WITH_CAT_ETC_RELEASE_COMMAND = "cat /etc/*release";
    private const string OS_RELEASE_WITH_CAT_ETC_REDHAT_RELEASE_COMMAND = "cat /etc/redhat-release";
    private const string OS_RELEASE_WITH_HOSTNAMECTL_COMMAND = "hostnamectl";
    /// <summary>
    /// oslevel -r is the AIX command that reports the installed technology level.
    /// </summary>
    private const string OS_RELEASE_WITH_OSLEVELR_COMMAND = "oslevel -r";
    private const string LSHAL_COMMAND = "lshal";
    /// <summary>
    /// Asks HAL for the device whose info.product key equals Computer. The output is that device's
    /// identifier.
    /// </summary>
    private const string LSHAL_UDI_COMMAND = "hal-find-by-property --key info.product --string Computer";
    private const string MODEL_WITH_PRTDIAG_V_COMMAND = "prtdiag -v";
    /// <summary>
    /// The same prtdiag call under its full path, for when the bare name does not resolve.
    /// </summary>
    private const string MODEL_WITH_USR_SBIN_PRTDIAG_V_COMMAND = "/usr/sbin/prtdiag -v";
    /// <summary>
    /// eeprom is the Solaris firmware variable listing.
    /// </summary>
    private const string USR_SBIN_EEPROM_COMMAND = "/usr/sbin/eeprom";
    // Appended to the dmidecode path, hence the leading space.
    private const string SYSTEM_SERIALNUMBER_COMMAND = " -s system-serial-number";
    private const string TOTALMEMORY_WITH_CAT_PROC_MEMINFO_COMMAND = "cat /proc/meminfo";
    /// <summary>
    /// hw.physmem is the BSD sysctl key for physical memory size.
    /// </summary>
    private const string TOTALMEMORY_WITH_SYSCTL_HW_PHYSMEM_COMMAND = "sysctl hw.physmem";
    /// <summary>
    /// xl is the Xen toolstack. Its info report includes the host's total memory.
    /// </summary>
    private const string TOTALMEMORY_WITH_XL_INFO_COMMAND = "xl info";
    private const string HOSTNAME_WITH_HOSTNAME_COMMAND = "hostname";
    // Whole seconds: the parser takes only an integer.
    private const string UPTIME_WITH_CAT_PROC_UPTIME_COMMAND = "cut -d. -f1 /proc/uptime";
    private const string UPTIME_WITH_UPTIME_COMMAND = "uptime";
    /// <summary>
    /// type sudo makes the shell report how it would resolve sudo, which tells whether sudo exists
    /// without running it.
    /// </summary>
    private const string TYPE_SUDO_COMMAND = "type sudo";
    private const string SUDO_TYPE_RESULT = "sudo";
    private const string SUDO_COMMAND = "sudo";
    /// <summary>
    /// echo sudo prints the word sudo, a harmless command whose expected output is known in
    /// advance.
    /// </summary>
    private const string SUDO_TEST_COMMAND = "echo sudo";
}
