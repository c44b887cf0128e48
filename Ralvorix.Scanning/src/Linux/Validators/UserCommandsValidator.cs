/*
 * Validates two user-related command results: the UID range settings and the passwd listing. Each
 * goes through the shared empty and not-found checks, then a marker test that throws
 * LinuxCommandFailedException, then the status-code check last.
 */
using Ralvorix.IScanning.Linux.Validators;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Validators
{
    public class UserCommandsValidator : IUserCommandsValidator
    {
        private readonly ICommonCommandsValidator _commonCommandsValidator;

        public UserCommandsValidator(ICommonCommandsValidator commonCommandsValidator)
        {
            _commonCommandsValidator = commonCommandsValidator;
        }

        public void ValidateUidMinMaxCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            
            // Both markers must be present. The uppercase comparison makes "uid_min 1000" and
            // "UID_MIN 1000" equally valid, and output holding only one of the two throws.
            if(!commandResult.Output.ToUpperInvariant().Contains("UID_MIN") || !commandResult.Output.ToUpperInvariant().Contains("UID_MAX"))
                throw new LinuxCommandFailedException(commandResult.Output);
            
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateCatPasswdCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            // Requires "sbin" anywhere in any case, e.g. a shell field such as
            // "/usr/sbin/nologin".
            if (!commandResult.Output.ToLowerInvariant().Contains("sbin"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
    }
}
