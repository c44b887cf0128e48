/*
 * Declares enclosure readers for an SMBIOS path and a dmidecode path. Both take a non-nullable
 * path and return a non-nullable LinuxEnclosure.
 */
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface IEnclosureCommands
    {
        LinuxEnclosure GetEnclosureWithSmbios(IDataSource dataSource, string smbiosPath, bool useSudo);
        LinuxEnclosure GetEnclosureWithDmidecode(IDataSource dataSource, string dmidecodePath, bool useSudo);
    }
}
