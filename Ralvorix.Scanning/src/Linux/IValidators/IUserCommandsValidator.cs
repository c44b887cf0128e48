/*
 * Declares checks on the UID_MIN/UID_MAX lookup result and on the passwd file listing.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.IValidators
{
    public interface IUserCommandsValidator
    {
        void ValidateUidMinMaxCommand(CommandResult commandResult);
        void ValidateCatPasswdCommand(CommandResult commandResult);
    }
}
