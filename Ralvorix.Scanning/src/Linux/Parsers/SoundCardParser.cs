/*
 * Turns the text output of Linux hardware-listing commands into sound card records or plain
 * strings. The lspci and hal-find-by-property paths hand the text straight to injected shared
 * parsers. The lshw path cleans the output into XML, loads it, and selects multimedia nodes
 * itself, reading product and vendor from each. Every parse first writes a debug entry to the file
 * log.
 */
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.IScanning.Linux.Parsers.Common;
using Ralvorix.Scanning.Linux.Parsers.Common;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Ralvorix.Scanning.Linux.Parsers
{
    public class SoundCardParser : ISoundCardParser
    {
        private readonly IHalCommandParsersCommon _halCommandParsersCommon;
        private readonly IPciCardParsersCommon _pciCardParsersCommon;

        public SoundCardParser(IHalCommandParsersCommon halCommandParsersCommon, IPciCardParsersCommon pciCardParsersCommon)
        {
            // Both collaborators are required: a null one fails construction with
            // ArgumentNullException, not the first parse.
            _halCommandParsersCommon = halCommandParsersCommon ?? throw new ArgumentNullException("halCommandParsersCommon");
            _pciCardParsersCommon = pciCardParsersCommon ?? throw new ArgumentNullException("pciCardParsersCommon");
        }

        public List<LinuxSoundCard> ParseSoundCardsFromLspciVm(String commandResult)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.DEBUG, "Parsing Sound cards from lspci -vm.", LoggingType.File);
            return _pciCardParsersCommon.ParsePciCardsFromLspciVm<LinuxSoundCard>(commandResult);
        }

        public List<LinuxSoundCard> ParseSoundCardsFromLshw(String commandResult)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.DEBUG, "Parsing Sound cards from lshw.", LoggingType.File);
            var xml = ParsersHelper.CleanupCommandResultToProperXML(commandResult);
            // A null XmlResolver stops loading from resolving external entities or DTD references.
            var doc = new XmlDocument()
            {
                XmlResolver = null
            };

            doc.LoadXml(xml);
            // Keeps only elements named node with class multimedia that contain no nested node
            // element and whose parent is not a node element.
            var nodes = doc.SelectNodes("//node[not(node) and not(parent::node) and @class='multimedia']");
            var soundCards = new List<LinuxSoundCard>();
            foreach (XmlNode node in nodes)
            {
                var soundCard = new LinuxSoundCard();
                // A missing product or vendor child leaves that field null instead of throwing.
                soundCard.Name = node.SelectSingleNode("product")?.InnerText;
                soundCard.Manufacturer = node.SelectSingleNode("vendor")?.InnerText;
                soundCards.Add(soundCard);
            }
            return soundCards;
        }

        public List<String> ParseSoundCardsFromHallFindByProperty(String commandResult)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.DEBUG, "Parsing Sound cards from hal-find-by-property", LoggingType.File);
            return _halCommandParsersCommon.ParseDataFromHallFindByProperty(commandResult);
        }

        public string TrimTrailingNewline(string commandResult)
        {
            return ParsersHelper.TrimTrailingNewline(commandResult);
        }
    }
}
