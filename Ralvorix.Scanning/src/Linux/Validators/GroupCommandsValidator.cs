/*
 * Validates the result of a group-file command using the injected common validator, adding a loose
 * content check before checking the status code.
 */
using System;
using Ralvorix.IScanning.Linux.Validators;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Validators
{
    public class GroupCommandsValidator : IGroupCommandsValidator
    {
        private readonly ICommonCommandsValidator _commonCommandsValidator;

        public GroupCommandsValidator(ICommonCommandsValidator commonCommandsValidator)
        {
            _commonCommandsValidator = commonCommandsValidator;
        }

        public void ValidateCatGroupCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            // Output passes if it contains either a colon or "etc" in any case. For example,
            // "root:x:0:" passes on the colon alone, while "permission denied" has neither and
            // throws.
            if (!commandResult.Output.Contains(":") && !commandResult.Output.ToLowerInvariant().Contains("etc"))
            {
                throw new LinuxCommandFailedException(commandResult.Output);
            }
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
    }
}
