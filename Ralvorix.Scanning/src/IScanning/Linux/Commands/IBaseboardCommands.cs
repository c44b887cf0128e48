/*
 * Declares two baseboard readers, one given an SMBIOS path and one given a dmidecode path, and
 * both return a nullable LinuxBaseboard.
 */
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface IBaseboardCommands
    {
        /// <summary>
        /// smbiosPath is declared nullable, but the dmidecode path below is not.
        /// </summary>
        LinuxBaseboard? GetBaseBoardWithSmbios(IDataSource dataSource, string? smbiosPath, bool useSudo);
        LinuxBaseboard? GetBaseBoardWithDmidecode(IDataSource dataSource, string dmidecodePath, bool useSudo);
    }
}
