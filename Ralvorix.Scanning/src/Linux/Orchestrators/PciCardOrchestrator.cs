/*
 * Lists a host's PCI cards through a chain of command sources and records the scan as a timed
 * PciCard section. GetPciCardsInfo wraps GetPciCards, which returns the first non-empty source
 * result unchanged.
 */
using System;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.ELinq;
using System.Collections.Generic;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    public class PciCardOrchestrator : IPciCardOrchestrator
    {
        private readonly IPciCardCommands _pciCardCommands;

        public PciCardOrchestrator(IPciCardCommands pciCardCommands)
        {
            _pciCardCommands = pciCardCommands ?? throw new ArgumentNullException(nameof(pciCardCommands));
        }

        public List<LinuxPciCard> GetPciCardsInfo(IDataSource dataSource, bool isAix, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Verbose, $"GetPciCardsInfo");

            var sectionInfo = new LinuxSectionInfo(LinuxSection.PciCard);

            var executionChronometer = new ExecutionChronometer();

            var pciCardInfo = executionChronometer.MeasureExecutionDuration(() => GetPciCards(dataSource));

            sectionInfo.SectionScanned = true;
            sectionInfo.SectionScanTime = executionChronometer.GetElapsedTimeInSeconds();
            // A null sectionInfos only skips the section record; the cards are still returned.
            sectionInfos?.Add(sectionInfo);

            return pciCardInfo;
        }

        private List<LinuxPciCard> GetPciCards(IDataSource dataSource)
        {
            // lspci -vm runs first with true and then with false. pciconf -lv and the sbin lspci
            // with false follow. Each runs only while the list is still null or empty.
            var pciCards = _pciCardCommands.GetPciCardsWithLspciVm(dataSource, true);

            if (pciCards.IsNullOrEmpty())
            {
                pciCards = _pciCardCommands.GetPciCardsWithLspciVm(dataSource, false);
            }

            if (pciCards.IsNullOrEmpty())
            {
                pciCards = _pciCardCommands.GetPciCardsWithPciconfLv(dataSource);
            }

            if (pciCards.IsNullOrEmpty())
            {
                pciCards = _pciCardCommands.GetPciCardsWithSbinLspciVm(dataSource, false);
            }

            return pciCards;
        }
    }
}
