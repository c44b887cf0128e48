/*
 * Declares generic lspci and pciconf parsers. Each returns a list of a type T that implements
 * ILinuxPciCard and has a parameterless constructor.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers.Common
{
    public interface IPciCardParsersCommon
    {
        /// <summary>
        /// The new() constraint lets the parser create each T with new T(), and ILinuxPciCard gives
        /// it the members to fill.
        /// </summary>
        List<T> ParsePciCardsFromLspciVm<T>(string commandResult) where T : ILinuxPciCard, new();
        List<T> ParsePciCardsFromPciconfLv<T>(string commandResult) where T : ILinuxPciCard, new();
    }
}
