/*
 * Declares memory-device readers that take a whole SmbiosCommandsInfo instead of a separate path
 * and sudo flag. Each returns a LinuxMemoryDevice list.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface IMemoryDeviceCommands
    {
        List<LinuxMemoryDevice> GetMemoryDeviceWithSmbios(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo);
        List<LinuxMemoryDevice> GetMemoryDeviceWithDmidecode(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo);
    }
}
