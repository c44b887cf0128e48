/*
 * Declares checks on system-information command results: uptime from /proc/uptime and from uptime,
 * the release files, hostnamectl, prtdiag -v in its plain and /usr/sbin forms, /proc/meminfo and
 * uname. The sudo test is the only check that also takes the user name.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.IValidators
{
    public interface ISystemCommandsValidator
    {
        void ValidateCatProcUptimeCommand(CommandResult commandResult);
        void ValidateUptimeCommand(CommandResult commandResult);
        void ValidateCatEtcReleaseCommand(CommandResult commandResult);
        void ValidateCatEtcRedhatReleaseCommand(CommandResult commandResult);
        void ValidateHostnamectlCommand(CommandResult commandResult);
        void ValidatePrtdiagVCommand(CommandResult commandResult);
        void ValidateUsrSbinPrtdiagVCommand(CommandResult commandResult);
        void ValidateCatProcMeminfoCommand(CommandResult commandResult);
        void ValidateUnameCommand(CommandResult commandResult);
        void ValidateSudoTest(CommandResult commandResult, string userName);
    }

}
