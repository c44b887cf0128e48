/*
 * Declares memory-controller readers for an SMBIOS path and a dmidecode path. Each takes a sudo
 * flag and returns one non-nullable LinuxMemoryController.
 */
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface IMemoryControllerCommands
    {
        LinuxMemoryController GetMemoryControllerWithSmbios(IDataSource dataSource, string smbiosPath, bool useSudo);
        LinuxMemoryController GetMemoryControllerWithDmidecode(IDataSource dataSource, string dmidecodePath, bool useSudo);
    }
}
