/*
 * Declares the shared SMBIOS helpers: three path lookups for the smbios tool, three for dmidecode,
 * a data fetch selected by DmiType, and a void path check. Each lookup returns a path string of
 * the kind GetSmbiosData and CheckSmbiosPath take. Only the two CommandV lookups accept useSudo,
 * and it defaults to false.
 */
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands.Common
{
    public interface ISmbiosCommandsCommon
    {
        string GetSmbiosData(IDataSource dataSource, string dmidecodepath, DmiType type, bool useSudo);
        string GetSmbiosPathWithCommandVSmbios(IDataSource dataSource, bool useSudo = false);
        string GetSmbiosPathWithUsrSbinSmbios(IDataSource dataSource);
        string GetSmbiosPathWithSbinSmbios(IDataSource dataSource);
        string GetDmidecodePathWithCommandVDmidecode(IDataSource dataSource, bool useSudo = false);
        string GetDmidecodePathWithUsrSbinDmidecode(IDataSource dataSource);
        string GetDmidecodePathWithSbinDmidecode(IDataSource dataSource);
        void CheckSmbiosPath(IDataSource dataSource, string smbiosCommandPath, string parameterForCheck, bool useSudo);
    }
}
