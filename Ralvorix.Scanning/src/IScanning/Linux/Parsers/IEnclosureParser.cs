/*
 * Declares two parsers, one per tool, that each turn a command result string into one
 * LinuxEnclosure.
 */
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface IEnclosureParser
    {
        LinuxEnclosure ParseEnclosureFromDemidecode(string commandResult);
        LinuxEnclosure ParseEnclosureFromSmbios(string commandResult);
    }
}
