/*
 * Declares checks on lsblk output and on five df variants, each named by its options; every check
 * takes only the CommandResult.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Validators
{
    public interface IHardDiskCommandsValidator
    {
        void ValidateLsblkCommand(CommandResult commandResult);
        void ValidateDfTkCommand(CommandResult commandResult);
        void ValidateDfkCommand(CommandResult commandResult);
        void ValidateDflCommand(CommandResult commandResult);
        void ValidateDfPkCommand(CommandResult commandResult);
        void ValidateDfgCommand(CommandResult commandResult);
    }
}
