/*
 * Guards lsblk and lshw output for optical drives. Each method runs the shared empty and not-found
 * checks, then a command-specific text check, then the status code.
 */
using System;
using Ralvorix.IScanning.Linux.Validators;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Service.Domain.Linux.Dto;
using Ralvorix.Service.Utilities.DataSource;
using Newtonsoft.Json;

namespace Ralvorix.Scanning.Linux.Validators
{
    public class OpticalDriveCommandsValidator : Ralvorix.Scanning.Linux.IValidators.IOpticalDriveCommandsValidator
    {
        private readonly ICommonCommandsValidator _commonCommandsValidator;

        public OpticalDriveCommandsValidator(ICommonCommandsValidator commonCommandsValidator)
        {
            _commonCommandsValidator = commonCommandsValidator;
        }

        public void ValidateLsblkCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            // Uses the same quoted, case-insensitive 'blockdevices' check as the hard disk
            // validator, but the JSON is not deserialized here.
            if (!commandResult.Output.ToLowerInvariant().Contains("\"blockdevices\""))
            {
                throw new LinuxCommandFailedException(commandResult.Output);
            }
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
        
        public void ValidateLshwCommand(CommandResult commandResult, string username)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            // A case-insensitive 'a password is required' in the output is reported as
            // LinuxSudoersException for the given user, before the status code is examined.
            if (commandResult.Output.ToLowerInvariant().Contains(@"a password is required"))
            {
                throw new LinuxSudoersException(username);
            }

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
    }
}
