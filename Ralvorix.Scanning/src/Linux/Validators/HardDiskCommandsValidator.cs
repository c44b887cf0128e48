/*
 * Guards the output of lsblk and df-style disk commands before parsing. Each method runs the
 * shared empty and not-found checks first, then any command-specific content check, and the status
 * code check last. As a result, an output-based exception takes precedence over a nonzero status.
 */
using Ralvorix.IScanning.Linux.Validators;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Service.Domain.Linux.Dto;
using Ralvorix.Service.Utilities.DataSource;
using Newtonsoft.Json;
using System;

namespace Ralvorix.Scanning.Linux.Validators
{
    public class HardDiskCommandsValidator : IHardDiskCommandsValidator
    {
        private readonly ICommonCommandsValidator _commonCommandsValidator;
        
        public HardDiskCommandsValidator(ICommonCommandsValidator commonCommandsValidator)
        {
            // There is no null check here, so a null validator surfaces as NullReferenceException
            // on the first Validate call.
            _commonCommandsValidator = commonCommandsValidator;
        }
        
        public void ValidateLsblkCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            
            // The key is looked for case-insensitively and with its quotes, so the bare word
            // blockdevices in plain text doesn't pass.
            if (!commandResult.Output.ToLowerInvariant().Contains("\"blockdevices\""))
            {
                throw new LinuxCommandFailedException(commandResult.Output);
            }

            // Deserialization is only a structural check, and the DTO is discarded. Any exception
            // inside, including the one thrown for a null result, is caught and rethrown as
            // LinuxCommandFailedException carrying the raw output, so JSON errors never reach the
            // caller as Newtonsoft exceptions.
            try
            {
                var blockDeviceDto = JsonConvert.DeserializeObject<BlockDeviceDto>(commandResult.Output);
                if (blockDeviceDto == null)
                {
                    throw new LinuxCommandFailedException(commandResult.Output);
                }
            }
            catch (Exception)
            {
                throw new LinuxCommandFailedException(commandResult.Output);
            }
            
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
        
        public void ValidateDfTkCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            // Output starting with 'error:', in any casing, fails even when the status code would
            // be 0; leading whitespace before it escapes this match.
            if (commandResult.Output.ToLowerInvariant().StartsWith("error:"))
            {
                throw new LinuxCommandFailedException(commandResult.Output);
            }

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
        
        public void ValidateDfkCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            // Unlike ValidateDfTkCommand and ValidateDfgCommand, no content check is made; only
            // emptiness, not-found and status code are verified.
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
        
        public void ValidateDflCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
        
        public void ValidateDfPkCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateDfgCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            if (commandResult.Output.ToLowerInvariant().StartsWith("error:"))
            {
                throw new LinuxCommandFailedException(commandResult.Output);
            }
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
    }
}
