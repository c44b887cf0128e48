/*
 * Declares checks on lsblk and lshw command results; only the lshw check also takes a user name.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.IValidators
{
    public interface IOpticalDriveCommandsValidator
    {
        void ValidateLsblkCommand(CommandResult commandResult);
        void ValidateLshwCommand(CommandResult commandResult, string username);
    }
}
