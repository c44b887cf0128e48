/*
 * Declares three BIOS readers that return a nullable LinuxBios. The SMBIOS and dmidecode readers
 * take a tool path and a sudo flag. The lsmcode reader takes only the data source.
 */
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface IBiosCommands
    {
        LinuxBios? GetBiosWithSmbios(IDataSource dataSource, string? smbiosPath, bool useSudo);
        LinuxBios? GetAixBiosWithLsmcode(IDataSource dataSource);
        LinuxBios? GetBiosWithDmidecode(IDataSource dataSource, string dmidecodePath, bool useSudo);
    }
}
