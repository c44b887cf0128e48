/*
 * Declares the checks shared by the Linux commands. Each takes a command's output, or its status
 * code, and returns void. The sudo checks also take the user name.
 */
namespace Ralvorix.IScanning.Linux.Validators
{
    public interface ICommonCommandsValidator
    {
        void ValidateSudoersFile(string commandResult, string userName);
        void ValidateCommandHasEmptyResult(string commandResult);
        void ValidateCommandNoSuchFileOrDirectory(string commandResult);
        void ValidatePathDoesntExist(string commandResult);
        void ValidateStatusCode(int? statusCode);
        void ValidateCommandNotFound(string commandResult);
        void ValidateSudoPassword(string commandResult, string userName);
        void ValidateTty(string commandResult);
    }
}
