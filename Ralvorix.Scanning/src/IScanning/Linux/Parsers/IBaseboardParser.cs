/*
 * Declares two parsers, one per tool, that each turn a command result string into one
 * LinuxBaseboard.
 */
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface IBaseboardParser
    {
        LinuxBaseboard ParseBaseBoardFromDemidecode(string commandResult);
        LinuxBaseboard ParseBaseBoardFromSmbios(string commandResult);
    }
}
