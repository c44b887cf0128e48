/*
 * Declares a check on the CommandResult of the cat group command.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.IValidators
{
    public interface IGroupCommandsValidator
    {
        void ValidateCatGroupCommand(CommandResult commandResult);
    }
}
