/*
 * Defines the parser contract for sound cards, read from lspci -vm and lshw output. It also has a
 * hal lookup that returns card names only, and a trailing-newline trim helper.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface ISoundCardParser
    {
        List<LinuxSoundCard> ParseSoundCardsFromLspciVm(String commandResult);
        List<LinuxSoundCard> ParseSoundCardsFromLshw(String commandResult);
        List<String> ParseSoundCardsFromHallFindByProperty(String commandResult);
        string TrimTrailingNewline(string commandResult);
    }
}
