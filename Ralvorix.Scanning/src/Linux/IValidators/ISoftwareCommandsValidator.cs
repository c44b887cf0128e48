/*
 * Declares checks on the CommandResult of the package-listing commands dpkg-query, dpkg, rpm, the
 * pkg info variants and snap.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.IValidators
{
    public interface ISoftwareCommandsValidator
    {
        void ValidateDpkgQueryCommand(CommandResult commandResult);
        void ValidateDpkgCommand(CommandResult commandResult);
        void ValidateRpmCommand(CommandResult commandResult);
        void ValidatePkgSpaceInfoCommand(CommandResult commandResult);
        void ValidatePkgInfoIlCommand(CommandResult commandResult);
        void ValidateSnapCommand(CommandResult commandResult);
    }
}
