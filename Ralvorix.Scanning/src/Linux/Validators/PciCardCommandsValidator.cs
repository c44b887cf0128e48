/*
 * Guards lspci and lsdev adapter output. The lspci check places sudoers-file and sudo-password
 * checks for the given user, plus a content check, between the shared empty and not-found tests
 * and the status code. The lsdev check uses only the shared tests.
 */
using Ralvorix.IScanning.Linux.Validators;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Validators
{
    public class PciCardCommandsValidator : IPciCardCommandsValidator
    {
        private readonly ICommonCommandsValidator _commonCommandsValidator;
        
        public PciCardCommandsValidator(ICommonCommandsValidator commonCommandsValidator)
        {
            _commonCommandsValidator = commonCommandsValidator;
        }
        
        public void ValidateLspciCommand(CommandResult commandResult, string userName)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            // Both sudo checks run before the content check, so a permission problem is reported
            // as such rather than as a missing-class failure.
            _commonCommandsValidator.ValidateSudoersFile(commandResult.Output, userName);
            _commonCommandsValidator.ValidateSudoPassword(commandResult.Output, userName);
            
            // Output with no "class" anywhere in it (every lspci -vm record has a Class line), in
            // any case, is treated as a failed listing.
            if (!commandResult.Output.ToLowerInvariant().Contains("class"))
            {
                throw new LinuxCommandFailedException(commandResult.Output);
            }
            
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
        
        public void ValidateLsdevAdapterCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            // Only emptiness, not-found and status code are checked here.
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
    }
}
