/*
 * Declares memory-module readers that take a whole SmbiosCommandsInfo instead of a path and sudo
 * flag. Each returns a LinuxMemoryModule list.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface IMemoryModuleCommands
    {
        List<LinuxMemoryModule> GetMemoryModuleWithSmbios(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo);
        List<LinuxMemoryModule> GetMemoryModuleWithDmidecode(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo);
    }
}
