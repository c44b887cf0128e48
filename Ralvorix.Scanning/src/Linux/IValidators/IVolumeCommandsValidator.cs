/*
 * Declares checks on vgs, lvs and pvs results, covering volume groups, logical volumes and
 * physical volumes.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.IValidators
{
    public interface IVolumeCommandsValidator
    {
        void ValidateVgsCommand(CommandResult commandResult);
        void ValidateLvsCommand(CommandResult commandResult);
        void ValidatePvsCommand(CommandResult commandResult);
    }
}
