/*
 * Defines the parser contract that reads LinuxMemoryModule entries from SMBIOS command output. The
 * caller supplies the pattern that separates the records.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface IMemoryModuleParser
    {
        List<LinuxMemoryModule> ParseMemoryModulesFromAnySmbiosCommands(string commandResult, string splitPattern);
    }
}
