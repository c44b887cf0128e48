/*
 * Holds the processor command texts as constants. psrinfo appears twice, once bare and once under
 * its full /usr/sbin path.
 */
namespace Ralvorix.Scanning.Linux.Commands
{
    /// <summary>
    /// Processor commands run by ProcessorCommands.
    /// </summary>
    public static class LinuxCommandConstants
    {
        public const string LSCPU = "lscpu";
        public const string CatProcCpuinfo = "cat /proc/cpuinfo";
        /// <summary>
        /// Queries two sysctl keys in one call, so a single output carries both the CPU count and
        /// the model.
        /// </summary>
        public const string SystctlHwNcpuHwModel = "sysctl hw.ncpu hw.model";
        public const string Lsattr = "lsattr -El proc0";
        public const string PsrinfoPv = "psrinfo -pv";
        public const string UsrSbinPsrinfoPv = "/usr/sbin/psrinfo -pv";
    }
}
