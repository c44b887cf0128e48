/*
 * Declares checks on lspci output, given the user name, and on lsdev adapter output.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Validators
{
    public interface IPciCardCommandsValidator
    {
        void ValidateLspciCommand(CommandResult commandResult, string userName);
        void ValidateLsdevAdapterCommand(CommandResult commandResult);
    }
}
