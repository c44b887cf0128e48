/*
 * Declares a check on the CommandResult of an lspci command, given the user name.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.IValidators
{
    public interface ISoundCardCommandsValidator
    {
        void ValidateLspciCommand(CommandResult commandResult, string userName);
    }
}
