/*
 * Validates the result of an lspci command using the injected common validator's checks, including
 * sudo-related ones that receive the user name. It adds its own check that the output mentions a
 * slot, and checks the status code last.
 */
using System;
using Ralvorix.IScanning.Linux.Validators;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Validators
{
    public class GraphicsCardCommandsValidator : IGraphicsCardCommandsValidator
    {
        private readonly ICommonCommandsValidator _commonCommandsValidator;

        public GraphicsCardCommandsValidator(ICommonCommandsValidator commonCommandsValidator)
        {
            _commonCommandsValidator = commonCommandsValidator;
        }

        public void ValidateLspciVmCommand(CommandResult commandResult, string userName)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            // The sudo checks run before the slot test, so a sudo-related failure is reported
            // ahead of a missing slot.
            _commonCommandsValidator.ValidateSudoersFile(commandResult.Output, userName);
            _commonCommandsValidator.ValidateSudoPassword(commandResult.Output, userName);
            // The match ignores case, so "Slot:" and "SLOT" both pass. Output that lacks the word
            // entirely throws, with the full output as the message.
            if (!commandResult.Output.ToLowerInvariant().Contains("slot"))
            {
                throw new LinuxCommandFailedException(commandResult.Output);
            }
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
    }
}
