/*
 * Validates the results of SMBIOS- and dmidecode-related commands before their output is used.
 * Each method passes the output, and the user name where one is given, to the injected common
 * validator. Its sudo, tty, sudoers, command-not-found and path checks run in a fixed order per
 * method. Some methods then require marker text, and the status code is checked last, so a content
 * failure is reported before a status failure. Unlike the sibling validators, the constructor
 * rejects a null common validator at once.
 */
using System;
using Ralvorix.IScanning.Linux.Validators;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Validators
{
    public class SmbiosCommandsCommonValidator : ISmbiosCommandsCommonValidator
    {
        private readonly ICommonCommandsValidator _commonCommandsValidator;

        public SmbiosCommandsCommonValidator(ICommonCommandsValidator commonCommandsValidator)
        {
            // Throwing ArgumentNullException here makes a missing dependency fail at construction
            // rather than at the first validation call.
            _commonCommandsValidator = commonCommandsValidator ?? throw new ArgumentNullException(nameof(commonCommandsValidator));
        }

        public void ValidateCheckSmbiosPath(CommandResult commandResult, string userName, string command)
        {
            // The output is lowercased once using the current culture's rules, and every check
            // below sees that lowered text; the status code comes from the unmodified result. This
            // method is the only one that calls ValidateTty and skips
            // ValidateCommandHasEmptyResult.
            var result = commandResult.Output.ToLower();

            _commonCommandsValidator.ValidateSudoPassword(result, userName);
            _commonCommandsValidator.ValidateTty(result);
            _commonCommandsValidator.ValidateSudoersFile(result, userName);
            _commonCommandsValidator.ValidateCommandNotFound(result);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateVSmbiosCommand(CommandResult commandResult, string userName)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            // Sudoers is checked before the password here, the reverse of ValidateCheckSmbiosPath.
            // When both checks would throw, the sudoers failure is the one raised.
            _commonCommandsValidator.ValidateSudoersFile(commandResult.Output, userName);
            _commonCommandsValidator.ValidateSudoPassword(commandResult.Output, userName);

            // The output must mention "memory device" in any case, otherwise
            // LinuxCommandFailedException carries the raw output.
            if (!commandResult.Output.ToLowerInvariant().Contains("memory device"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateVDmidecodeCommand(CommandResult commandResult, string userName)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateSudoersFile(commandResult.Output, userName);
            _commonCommandsValidator.ValidateSudoPassword(commandResult.Output, userName);

            // Requires the word "dmidecode" in any case somewhere in the output.
            if (!commandResult.Output.ToLowerInvariant().Contains("dmidecode"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateSmBiosDataCommand(CommandResult commandResult, string userName)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateSudoersFile(commandResult.Output, userName);
            _commonCommandsValidator.ValidateSudoPassword(commandResult.Output, userName);

            // Output without "smbios" still passes if it has both "physical memory" and "memory
            // size". For example, "Physical Memory Array ... Memory Size: 8 GB" passes, while
            // "Physical Memory Array" alone throws.
            if (!commandResult.Output.ToLowerInvariant().Contains("smbios"))
            {
                if (!commandResult.Output.ToLowerInvariant().Contains("physical memory") ||
                    !commandResult.Output.ToLowerInvariant().Contains("memory size"))
                    throw new LinuxCommandFailedException(commandResult.Output);
            }

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateDmidecodeCommand(CommandResult commandResult, string userName)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateSudoersFile(commandResult.Output, userName);
            // The path-existence check replaces the sudo-password check used above, and no marker
            // text is required.
            _commonCommandsValidator.ValidatePathDoesntExist(commandResult.Output);
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        /// <summary>
        /// Runs exactly the same checks in the same order as ValidateDmidecodeCommand.
        /// </summary>
        public void ValidateGetSmbiosPathCommand(CommandResult commandResult, string userName)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateSudoersFile(commandResult.Output, userName);
            _commonCommandsValidator.ValidatePathDoesntExist(commandResult.Output);
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
    }
}
