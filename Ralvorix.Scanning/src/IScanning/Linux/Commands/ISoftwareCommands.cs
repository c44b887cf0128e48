/*
 * Declares twelve installed-software readers, each named for a package tool or one of its
 * variants. All share one signature: a data source in, a LinuxSoftware list out. A caller can
 * therefore use any reader in place of another or try several in turn. The interface itself fixes
 * no order among them.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface ISoftwareCommands
    {
        List<LinuxSoftware> GetSoftwareWithDpkgQuery(IDataSource dataSource);
        List<LinuxSoftware> GetSoftwareWithDpkg(IDataSource dataSource);
        List<LinuxSoftware> GetSoftwareWithRpm(IDataSource dataSource);
        List<LinuxSoftware> GetSoftwareWithPkgSpaceInfo(IDataSource dataSource);
        List<LinuxSoftware> GetSoftwareWithPkgUnderscoreInfo(IDataSource dataSource);
        List<LinuxSoftware> GetSoftwareWithEquery(IDataSource dataSource);
        List<LinuxSoftware> GetSoftwareWithPkgInfoIl(IDataSource dataSource);
        List<LinuxSoftware> GetSoftwareWithLslpp(IDataSource dataSource);
        List<LinuxSoftware> GetSoftwareWithSwlist(IDataSource dataSource);
        List<LinuxSoftware> GetSoftwareWithPacman(IDataSource dataSource);
        List<LinuxSoftware> GetSoftwareWithFlatpak(IDataSource dataSource);
        List<LinuxSoftware> GetSoftwareWithSnap(IDataSource dataSource);
    }
}
