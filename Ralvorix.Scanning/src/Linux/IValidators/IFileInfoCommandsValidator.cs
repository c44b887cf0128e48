/*
 * Declares checks on the CommandResult of the folder listing, file information and file
 * availability commands.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.IValidators
{
    public interface IFileInfoCommandsValidator
    {
        void ValidateGetFoldersCommand(CommandResult commandResult);
        void ValidateGetFileInfoCommand(CommandResult commandResult);
        void ValidateIsFileAvailable(CommandResult commandResult);
    }
}
