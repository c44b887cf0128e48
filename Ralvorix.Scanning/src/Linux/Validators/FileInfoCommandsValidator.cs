/*
 * Validates results of Linux commands that list folders, read file info and test file
 * availability, throwing when the output or status code fails a check. Every method runs checks in
 * a fixed order through the injected common validator, and the folder check adds a test of its
 * own. If a check throws, the checks after it never run.
 */
using System;
using Ralvorix.IScanning.Linux.Validators;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Validators
{
    /// <summary>
    /// Validator class for FileInfo linux commands
    /// </summary>
    public class FileInfoCommandsValidator : IFileInfoCommandsValidator
    {
        /// <summary>
        /// Shared checker that every method here delegates to. It is assigned once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly ICommonCommandsValidator _commonCommandsValidator;

        public FileInfoCommandsValidator(ICommonCommandsValidator commonCommandsValidator)
        {
            _commonCommandsValidator = commonCommandsValidator;
        }

        public void ValidateGetFoldersCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNoSuchFileOrDirectory(commandResult.Output);
            // Folder output must start with "{" and end with "}". Nothing is trimmed first, so
            // "{...}" passes, but "{...}" followed by a newline fails, as does any error text.
            if (!commandResult.Output.StartsWith("{") || !commandResult.Output.EndsWith("}"))
            {
                throw new LinuxCommandFailedException(commandResult.Output);
            }
            // The status code is checked last, so an output problem is reported before any status
            // code problem.
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateGetFileInfoCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateIsFileAvailable(CommandResult commandResult)
        {
            // Only the status code is examined, and the output is ignored.
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
    }
}
