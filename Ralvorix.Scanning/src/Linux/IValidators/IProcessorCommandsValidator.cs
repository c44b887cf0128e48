/*
 * Declares one check per processor-information command, each taking only the CommandResult. The
 * commands are lscpu, /proc/cpuinfo, sysctl, prtconf in its plain and /usr/sbin forms, AIX lsattr,
 * machinfo, and psrinfo -pv in its plain and /usr/sbin forms.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.IValidators
{
    public interface IProcessorCommandsValidator
    {
        void ValidateLscpuCommand(CommandResult commandResult);
        void ValidateCatProcCpuinfoCommand(CommandResult commandResult);
        void ValidateSystctlHwNcpuHwModelCommand(CommandResult commandResult);
        void ValidatePrtconfCommand(CommandResult commandResult);
        void ValidateUsrSbinPrtconfCommand(CommandResult commandResult);
        void ValidateAixLsattrProcessorCommand(CommandResult commandResult);
        void ValidateUsrContribBinMachinfoCommand(CommandResult commandResult);
        void ValidateModelNameWithPsrinfoPvCommand(CommandResult commandResult);
        void ValidateModelNameWithUsrSbinPsrinfoPvCommand(CommandResult commandResult);
    }
}
