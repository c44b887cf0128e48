/*
 * Declares processor readers of two kinds. Most return LinuxPhysicalProcessor lists, one command
 * variant each, all with the same signature. The SMBIOS and dmidecode readers take
 * SmbiosCommandsInfo and return LinuxProcessor lists. A few return a single value: an AIX SMT
 * thread count and model-name strings.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface IProcessorCommands
    {
        List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithLscpu(IDataSource dataSource);
        List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithCatProcCpuinfo(IDataSource dataSource);
        List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithSystctlHwNcpuHwModel(IDataSource dataSource);
        List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithPrtconf(IDataSource dataSource);
        List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithUsrSbinPrtconf(IDataSource dataSource);
        List<LinuxPhysicalProcessor> GetAixPhysicalProcessorsWithPrtconf(IDataSource dataSource);
        /// <summary>
        /// Returns int?, which allows a missing thread count, unlike the list readers.
        /// </summary>
        int? GetAixSmtThreadsWithLsattr(IDataSource dataSource);
        /// <summary>
        /// The psrinfo readers return only a model-name string, not processor records.
        /// </summary>
        string GetPhysicalProcessorModelNameWithPsrinfoPv(IDataSource dataSource);
        string GetPhysicalProcessorModelNameWithUsrSbinPsrinfoPv(IDataSource dataSource);
        List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithUsrContribBinMachinfo(IDataSource dataSource);
        /// <summary>
        /// These two take SmbiosCommandsInfo and return LinuxProcessor, not LinuxPhysicalProcessor.
        /// </summary>
        List<LinuxProcessor> GetProcessorWithSmbios(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo);
        List<LinuxProcessor> GetProcessorWithDmidecode(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo);
    }
}
