/*
 * Validates the output of general system commands such as uptime, release files, hostnamectl,
 * prtdiag, meminfo and uname before their text is used. Each method runs shared checks from the
 * injected common validator, then a content test that throws LinuxCommandFailedException, then the
 * status-code check. Most content tests require a marker substring in any case. The uname test
 * instead rejects output containing certain words. ValidateSudoTest runs only shared checks and
 * never looks at the status code.
 */
using Ralvorix.IScanning.Linux.Validators;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Validators
{
    public class SystemCommandsValidator : ISystemCommandsValidator
    {
        private readonly ICommonCommandsValidator _commonCommandsValidator;

        public SystemCommandsValidator(ICommonCommandsValidator commonCommandsValidator)
        {
            _commonCommandsValidator = commonCommandsValidator;
        }

        public void ValidateCatProcUptimeCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            // The whole output must parse as an int with the default number style. Output such as
            // "3600" passes; any extra non-numeric text makes TryParse return false and the method
            // throw.
            if (!int.TryParse(commandResult.Output, out _))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateUptimeCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            // Output passes if any of the three words appears in any case. "up" also matches
            // inside longer words such as "uptime", so " 10:01:02 up 3 days, load average: 0.10"
            // passes on several counts.
            if (!commandResult.Output.ToLowerInvariant().Contains("load") &&
                !commandResult.Output.ToLowerInvariant().Contains("uptime") &&
                    !commandResult.Output.ToLowerInvariant().Contains("up"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateCatEtcReleaseCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            // Requires "linux" somewhere in the lowercased release text.
            if (!commandResult.Output.ToLowerInvariant().Contains("linux"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateCatEtcRedhatReleaseCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            // Requires the substring "red" in any case, matched anywhere rather than only as a
            // whole word.
            if(!commandResult.Output.ToLowerInvariant().Contains("red"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateHostnamectlCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            // Requires "hostname" in any case, otherwise the raw output becomes the exception
            // message.
            if (!commandResult.Output.ToLowerInvariant().Contains("hostname"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidatePrtdiagVCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            // Same "system configuration" marker as the prtconf check, without the no-such-file
            // check.
            if (!commandResult.Output.ToLowerInvariant().Contains("system configuration"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateUsrSbinPrtdiagVCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNoSuchFileOrDirectory(commandResult.Output);

            // Identical to ValidatePrtdiagVCommand apart from the added no-such-file check before
            // the marker test.
            if (!commandResult.Output.ToLowerInvariant().Contains("system configuration"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateCatProcMeminfoCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNoSuchFileOrDirectory(commandResult.Output);

            // Requires "memtotal" in any case, e.g. a line "MemTotal: 16318412 kB".
            if (!commandResult.Output.ToLowerInvariant().Contains("memtotal"))
                throw new LinuxCommandFailedException(commandResult.Output);
            
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateUnameCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            
            // This test rejects text rather than requiring it. The comparisons are case-sensitive,
            // so "error", "Error" and "ERROR" throw while "eRRor" does not. Any output containing
            // "Sunday" or "sudo:" also throws.
            if(commandResult.Output.Contains("error") || commandResult.Output.Contains("Error") || commandResult.Output.Contains("Sunday") || commandResult.Output.Contains("ERROR") || commandResult.Output.Contains("sudo:"))
                throw new LinuxCommandFailedException(commandResult.Output);
            
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        /// <summary>
        /// Runs only the shared checks and never calls ValidateStatusCode, so the exit status has
        /// no effect on whether this result is accepted.
        /// </summary>
        public void ValidateSudoTest(CommandResult commandResult, string userName)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateSudoersFile(commandResult.Output, userName);
            _commonCommandsValidator.ValidateSudoPassword(commandResult.Output, userName);
        }
    }
}
