/*
 * Checks the output of the lspci-named command before it is used. The shared empty, not-found,
 * sudoers and sudo-password checks run first with the user name. The output must then mention
 * "multimedia controller" in any case, and the status code is checked last. A listing with no such
 * device therefore throws LinuxCommandFailedException even when the command exited successfully.
 */
using Ralvorix.IScanning.Linux.Validators;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Validators
{
    public class SoundCardCommandsValidator : ISoundCardCommandsValidator
    {
        private readonly ICommonCommandsValidator _commonCommandsValidator;

        public SoundCardCommandsValidator(ICommonCommandsValidator commonCommandsValidator)
        {
            _commonCommandsValidator = commonCommandsValidator;
        }

        public void ValidateLspciCommand(CommandResult commandResult, string userName)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateSudoersFile(commandResult.Output, userName);
            _commonCommandsValidator.ValidateSudoPassword(commandResult.Output, userName);

            if (!commandResult.Output.ToLowerInvariant().Contains("multimedia controller"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
    }
}
