/*
 * Declares the checks for the SMBIOS tool commands, one per command: locating the SMBIOS path, the
 * smbios and dmidecode version queries, and the data reads. Each takes the full CommandResult and
 * the user name and returns void. The path check also takes the command text.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Validators
{
    public interface ISmbiosCommandsCommonValidator
    {
        void ValidateCheckSmbiosPath(CommandResult commandResult, string userName, string command);
        void ValidateVSmbiosCommand(CommandResult commandResult, string userName);
        void ValidateVDmidecodeCommand(CommandResult commandResult, string userName);
        void ValidateSmBiosDataCommand(CommandResult commandResult, string userName);
        void ValidateDmidecodeCommand(CommandResult commandResult, string userName);
        void ValidateGetSmbiosPathCommand(CommandResult commandResult, string userName);
    }
}
