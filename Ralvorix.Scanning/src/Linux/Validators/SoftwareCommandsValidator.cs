/*
 * Checks the captured output and status of the package-listing commands its methods are named for.
 * A rejected result throws LinuxCommandFailedException or whatever the shared validator raises.
 * Each method runs the shared empty-result and command-not-found checks, may then require a marker
 * substring, and checks the status code last. Three of the six methods accept output containing
 * either "linux" or "amd" in any case. ValidateDpkgQueryCommand needs "amd" in exact case, and the
 * rpm and pkg-space methods need no marker at all.
 */
using Ralvorix.IScanning.Linux.Validators;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Scanning.Linux.Parsers.Common;
using Ralvorix.Service.Domain.Linux.Dto;
using Ralvorix.Service.Utilities.DataSource;
using Newtonsoft.Json;

namespace Ralvorix.Scanning.Linux.Validators
{
    public class SoftwareCommandsValidator : ISoftwareCommandsValidator
    {
        private readonly ICommonCommandsValidator _commonCommandsValidator;

        public SoftwareCommandsValidator(ICommonCommandsValidator commonCommandsValidator)
        {
            _commonCommandsValidator = commonCommandsValidator;
        }

        public void ValidateDpkgQueryCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            // This comparison is case-sensitive, unlike the other methods: "amd64" passes, while
            // output whose only match is "AMD64" throws.
            if (!commandResult.Output.Contains("amd"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateDpkgCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            // Passes when either word appears in any case. For example, a line ending in "amd64"
            // passes even without "linux"; only output with neither word throws.
            if (!commandResult.Output.ToLowerInvariant().Contains("linux") && !commandResult.Output.ToLowerInvariant().Contains("amd"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateRpmCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            
            // No marker text is required, so only the shared checks and the status code decide.
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidatePkgSpaceInfoCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            // Same rule as ValidateRpmCommand: shared checks and status only.
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidatePkgInfoIlCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            // Same either-word marker rule as ValidateDpkgCommand.
            if (!commandResult.Output.ToLowerInvariant().Contains("linux") && !commandResult.Output.ToLowerInvariant().Contains("amd"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateSnapCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            // Same either-word marker rule as ValidateDpkgCommand, applied to this command's
            // output.
            if (!commandResult.Output.ToLowerInvariant().Contains("linux") && !commandResult.Output.ToLowerInvariant().Contains("amd"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
    }
}
