/*
 * Declares lspci and pciconf parsers that each turn a command result string into a
 * LinuxGraphicsCard list.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface IGraphicsCardParser
    {
        List<LinuxGraphicsCard> ParseGraphicCardsFromLspciVm(string commandResult);
        List<LinuxGraphicsCard> ParseGraphicCardsFromPciconfLv(string commandResult);
    }
}
