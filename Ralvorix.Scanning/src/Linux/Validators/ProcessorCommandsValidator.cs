/*
 * Checks the captured output and exit status of processor-related shell commands before their text
 * is used, and throws when a result looks like a failure. Every method runs the same steps in
 * order. First come shared checks from the injected common validator on the raw output. Some
 * commands then need a marker string in the output, matched in any case, or
 * LinuxCommandFailedException is thrown. The status-code check comes last. Because each step can
 * throw, the first failing step decides which exception the caller sees: a non-zero status with a
 * missing marker surfaces as LinuxCommandFailedException, not as the status-code failure.
 */
using System;
using Ralvorix.IScanning.Linux.Validators;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Scanning.Linux.Parsers.Common;
using Ralvorix.Service.Domain.Linux.Dto;
using Ralvorix.Service.Utilities.DataSource;
using Newtonsoft.Json;

namespace Ralvorix.Scanning.Linux.Validators
{
    public class ProcessorCommandsValidator: IProcessorCommandsValidator
    {
        /// <summary>
        /// Supplies every shared check. It is stored without a null check, so a null argument only
        /// shows up at the first Validate call, as a NullReferenceException.
        /// </summary>
        private readonly ICommonCommandsValidator _commonCommandsValidator;

        public ProcessorCommandsValidator(ICommonCommandsValidator commonCommandsValidator)
        {
            _commonCommandsValidator = commonCommandsValidator;
        }

        public void ValidateLscpuCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            // The output is lowercased before searching, so "Byte Order: Little Endian" passes, as
            // does any text containing "by_order". Output with neither throws, carrying the raw
            // output as its message.
            if (!commandResult.Output.ToLowerInvariant().Contains("byte order") && !commandResult.Output.ToLowerInvariant().Contains("by_order"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateCatProcCpuinfoCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            // Adds the no-such-file check, which the lscpu method does not run. If both that check
            // and the marker test would fail, this one throws first.
            _commonCommandsValidator.ValidateCommandNoSuchFileOrDirectory(commandResult.Output);

            // Accepts output that contains "processor" or "by_order" in any case, e.g. a line such
            // as "processor : 0".
            if (!commandResult.Output.ToLowerInvariant().Contains("processor") && !commandResult.Output.ToLowerInvariant().Contains("by_order"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        /// <summary>
        /// Only the shared checks run here. No marker text is required, so any output that gets
        /// past them with an accepted status is taken.
        /// </summary>
        public void ValidateSystctlHwNcpuHwModelCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNoSuchFileOrDirectory(commandResult.Output);
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidatePrtconfCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            
            // Requires "system configuration" anywhere in the lowercased output. The no-such-file
            // check that ValidateUsrSbinPrtconfCommand runs is not called here.
            if(!commandResult.Output.ToLowerInvariant().Contains("system configuration"))
                throw new LinuxCommandFailedException(commandResult.Output);
            
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateUsrSbinPrtconfCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNoSuchFileOrDirectory(commandResult.Output);

            // This variant looks only for "by_order", not for "system configuration". Output that
            // passes ValidatePrtconfCommand can therefore fail here, and the reverse.
            if (!commandResult.Output.ToLowerInvariant().Contains("by_order"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateAixLsattrProcessorCommand(CommandResult commandResult)
        {
            // Shared checks only, without the no-such-file check, and no marker is required.
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateUsrContribBinMachinfoCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNoSuchFileOrDirectory(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateModelNameWithPsrinfoPvCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            
            // Requires "status of processor" in any case. The output's wording is the only content
            // test.
            if (!commandResult.Output.ToLowerInvariant().Contains("status of processor"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        /// <summary>
        /// Same marker rule as ValidateModelNameWithPsrinfoPvCommand; it differs only by running
        /// the no-such-file check before the marker test.
        /// </summary>
        public void ValidateModelNameWithUsrSbinPsrinfoPvCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNoSuchFileOrDirectory(commandResult.Output);

            if (!commandResult.Output.ToLowerInvariant().Contains("status of processor"))
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
    }
}
