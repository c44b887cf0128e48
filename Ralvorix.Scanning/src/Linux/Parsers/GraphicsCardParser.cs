/*
 * Logs which command is being parsed and forwards to the shared PCI parser with LinuxGraphicsCard
 * as the type, so only cards with display classes come back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.IScanning.Linux.Parsers.Common;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Linux.Parsers
{
    public class GraphicsCardParser : IGraphicsCardParser
    {
        private readonly IPciCardParsersCommon _pciCardParsersCommon;

        public GraphicsCardParser(IPciCardParsersCommon pciCardParsersCommon)
        {
            // A missing dependency fails at construction rather than at the first parse.
            _pciCardParsersCommon = pciCardParsersCommon ?? throw new ArgumentNullException(nameof(pciCardParsersCommon));
        }

        #region Public Methods

        public List<LinuxGraphicsCard> ParseGraphicCardsFromLspciVm(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxParsers, LogLevel.Debug, "Parsing graphics cards from LSPCI command");
            // Parse errors from the lspci path are not caught by the shared parser, so they reach
            // the caller.
            return _pciCardParsersCommon.ParsePciCardsFromLspciVm<LinuxGraphicsCard>(commandResult);
        }

        public List<LinuxGraphicsCard> ParseGraphicCardsFromPciconfLv(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxParsers, LogLevel.Debug, "Parsing graphics cards from PCICONF command");
            // On a pciconf parse failure the shared parser logs the error and returns an empty
            // list.
            return _pciCardParsersCommon.ParsePciCardsFromPciconfLv<LinuxGraphicsCard>(commandResult);
        }
    }
    #endregion
}
