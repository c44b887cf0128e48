/*
 * Builds LinuxPciCard lists from the PCI listings of three tools. AIX lsdev output is parsed
 * inline with a LINQ pipeline, while lspci and pciconf output go to the injected common parser
 * with LinuxPciCard as the target type. Each public method logs a debug entry before parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.IScanning.Linux.Parsers.Common;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;

namespace Ralvorix.Scanning.Linux.Parsers
{
    public class PciCardParser : IPciCardParser
    {
        private readonly IPciCardParsersCommon pciCardParsersCommon;

        public PciCardParser(IPciCardParsersCommon pciCardParsersCommon)
        {
            // Fails at construction rather than at the first delegated call when no common parser
            // is supplied.
            this.pciCardParsersCommon = pciCardParsersCommon ?? throw new ArgumentNullException(nameof(pciCardParsersCommon));
        }

        public List<LinuxPciCard> ParseAixPciCardsFromLsdev(string commandResult)
        {
            Logger.LogSection(LoggerConstants.ScanningSection, LogLevel.Debug, "Parsing AIX pci cards from lsdev.", LoggingType.None);
            // Lines are split on runs of spaces, and only lines with at least four fields whose
            // first field starts with "pci" (case-insensitive) are kept. "pci0 Available 00-00 PCI
            // Bus" gives Bus "pci0", Device "Available" and Description "pci bus". The third field
            // is skipped, and the rest are lowercased and rejoined with single spaces.
            return commandResult.Split('\n')
                .Select(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(fields => fields.Length >= 4 &&
                    (fields[0].StartsWith("pci", StringComparison.OrdinalIgnoreCase) ||
                     fields[0].StartsWith("pcix", StringComparison.OrdinalIgnoreCase)))
                .Select(fields => new LinuxPciCard
                {
                    Bus = fields[0],
                    Device = fields[1],
                    Description = string.Join(" ", fields.Skip(3).Select(word => word.ToLower()))
                })
                .ToList();
        }

        public List<LinuxPciCard> ParsePciCardsFromLspciVm(string commandResult)
        {
            Logger.LogSection(LoggerConstants.ScanningSection, LogLevel.Debug, "Parsing pci cards from lspci_vm.", LoggingType.None);
            // The generic call lets the common parser create LinuxPciCard instances directly.
            return pciCardParsersCommon.ParsePciCardsFromLspciVm<LinuxPciCard>(commandResult);
        }

        public List<LinuxPciCard> ParsePciCardsFromPciconfLv(string commandResult)
        {
            Logger.LogSection(LoggerConstants.ScanningSection, LogLevel.Debug, "Parsing pci cards from pciconf_lv.", LoggingType.None);
            return pciCardParsersCommon.ParsePciCardsFromPciconfLv<LinuxPciCard>(commandResult);
        }
    }
}
