/*
 * Declares three parsers, one per tool, that each turn a command result string into one LinuxBios.
 */
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface IBiosParser
    {
        LinuxBios ParseAixBiosFromLsmcode(string commandResult);
        LinuxBios ParseBiosFromDemidecode(string commandResult);
        LinuxBios ParseBiosFromSmbios(string commandResult);
    }
}
