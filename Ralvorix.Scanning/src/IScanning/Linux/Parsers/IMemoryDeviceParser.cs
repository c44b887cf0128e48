/*
 * Defines the parser contract that reads LinuxMemoryDevice entries from either dmidecode or smbios
 * output. The caller supplies the pattern that separates the records.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface IMemoryDeviceParser
    {
        List<LinuxMemoryDevice> ParseMemoryDevicesFromDmidecode(string commandResult, string splitPattern);
        List<LinuxMemoryDevice> ParseMemoryDevicesFromSmbios(string commandResult, string splitPattern);
    }
}
