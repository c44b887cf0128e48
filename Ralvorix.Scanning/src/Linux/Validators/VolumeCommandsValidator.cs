/*
 * Validates the output of the three volume commands in two stages. First the shared checks run and
 * the text must contain "vg_name". Then ParsersHelper turns the output into JSON, which must
 * deserialize through Json.NET into the matching DTO. A null deserialization result throws
 * LinuxCommandFailedException. Text that Json.NET cannot read raises its own exception, which is
 * not caught here. The status code is checked last.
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
    public class VolumeCommandsValidator : IVolumeCommandsValidator
    {
        private readonly ICommonCommandsValidator _commonCommandsValidator;

        public VolumeCommandsValidator(ICommonCommandsValidator commonCommandsValidator)
        {
            _commonCommandsValidator = commonCommandsValidator;
        }

        public void ValidateVgsCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            if (!commandResult.Output.ToLowerInvariant().Contains("vg_name"))
                throw new LinuxCommandFailedException(commandResult.Output);

            // A null result, e.g. for the JSON literal null, is rejected. The deserialized object
            // is only tested, not kept.
            if (JsonConvert.DeserializeObject<VolumeGroupDto>(ParsersHelper.CleanupCommandResultToProperJSON(commandResult.Output)) == null)
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidateLvsCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            if (!commandResult.Output.ToLowerInvariant().Contains("vg_name"))
                throw new LinuxCommandFailedException(commandResult.Output);

            // Same two-stage check as ValidateVgsCommand, but it deserializes into
            // LogicalVolumeDto; the output must still carry "vg_name".
            if (JsonConvert.DeserializeObject<LogicalVolumeDto>(ParsersHelper.CleanupCommandResultToProperJSON(commandResult.Output)) == null)
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        public void ValidatePvsCommand(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateCommandNotFound(commandResult.Output);

            // Output whose lowercased text begins with "/bin/bash" is rejected before the marker
            // test, so such text fails even if it mentions vg_name.
            if (commandResult.Output.ToLowerInvariant().StartsWith("/bin/bash"))
                throw new LinuxCommandFailedException(commandResult.Output);

            if (!commandResult.Output.ToLowerInvariant().Contains("vg_name"))
                throw new LinuxCommandFailedException(commandResult.Output);

            if (JsonConvert.DeserializeObject<PhysicalVolumeDto>(ParsersHelper.CleanupCommandResultToProperJSON(commandResult.Output)) == null)
                throw new LinuxCommandFailedException(commandResult.Output);

            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }
    }
}
