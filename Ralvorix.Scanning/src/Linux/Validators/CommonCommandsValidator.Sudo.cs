using Ralvorix.Scanning.Linux.Exceptions;

namespace Ralvorix.Scanning.Linux.Validators
{
    /// <summary>
    /// The checks on the shell's and sudo's own messages; the matches ignore case and look
    /// anywhere in the output.
    /// </summary>
    public partial class CommonCommandsValidator
    {
        public void ValidateCommandNotFound(string commandResult)
        {
            var result = commandResult?.ToLowerInvariant() ?? string.Empty;
            // bash says "command not found", dash and ksh say "<name>: not found".
            if (result.Contains("command not found") || result.Contains(": not found"))
            {
                throw new LinuxCommandNotFoundException(commandResult);
            }
        }

        public void ValidateSudoPassword(string commandResult, string userName)
        {
            var result = commandResult?.ToLowerInvariant() ?? string.Empty;
            if (result.Contains("sorry, try again") || result.Contains("incorrect password"))
            {
                throw new LinuxInvalidSudoPasswordException(userName);
            }
        }

        public void ValidateTty(string commandResult)
        {
            var result = commandResult?.ToLowerInvariant() ?? string.Empty;
            if (result.Contains("must have a tty") || result.Contains("no tty present"))
            {
                throw new LinuxTtyException();
            }
        }

        private static bool IsSudoersError(string line)
        {
            var result = line.ToLowerInvariant();
            return result.Contains("is not in the sudoers file") || result.Contains("is not allowed to run sudo");
        }
    }
}
