/*
 * Declares a check on the CommandResult of an lspci command, given the user name.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.IValidators
{
    public interface IGraphicsCardCommandsValidator
    {
        void ValidateLspciVmCommand(CommandResult commandResult, string userName);
    }
}
