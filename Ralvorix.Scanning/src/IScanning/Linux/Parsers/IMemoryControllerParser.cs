/*
 * Defines the parser contract that reads one LinuxMemoryController from the text output of the
 * SMBIOS commands.
 */
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface IMemoryControllerParser
    {
        LinuxMemoryController ParseMemoryControllerFromAnySmbiosCommands(string commandResult);
    }
}
