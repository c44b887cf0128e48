/*
 * Defines the parser contract that reads LinuxPciCard lists from AIX lsdev output, lspci -vm
 * output or pciconf -lv output.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface IPciCardParser
    {
        List<LinuxPciCard> ParseAixPciCardsFromLsdev(string commandResult);
        List<LinuxPciCard> ParsePciCardsFromLspciVm(string commandResult);
        List<LinuxPciCard> ParsePciCardsFromPciconfLv(string commandResult);
    }
}
