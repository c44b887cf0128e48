/*
 * Collects sound card details for a Linux scan by trying several command sources in turn and
 * timing the whole lookup. GetSoundCardsInfo runs GetSoundCards inside an ExecutionChronometer and
 * appends a LinuxSectionInfo for the SoundCards section to the caller's list. GetSoundCards calls
 * GetSoundCardsWithLspciVm with true and then false, then GetSoundCardsWithLshw, then the HAL
 * path, stopping at the first that returns cards. The HAL path lists card names, looks up a parent
 * for each, and reads the card name and vendor from that parent.
 */
using System;
using System.Collections.Generic;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.ELinq;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    public class SoundCardOrchestrator : ISoundCardOrchestrator
    {
        private readonly ISoundCardCommands _soundCardCommands;

        public SoundCardOrchestrator(ISoundCardCommands soundCardCommands)
        {
            _soundCardCommands = soundCardCommands ?? throw new ArgumentNullException(nameof(soundCardCommands));
        }

        public List<LinuxSoundCard> GetSoundCardsInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting soundcards...");

            var linuxSectionInfo = new LinuxSectionInfo(LinuxSection.SoundCards);
            var chronometer = new ExecutionChronometer();
            var soundCards = chronometer.MeasureExecutionDuration(() => GetSoundCards(dataSource));

            // The section is marked scanned even when no source found any cards, so an empty list
            // still counts as a completed scan.
            linuxSectionInfo.SectionScanned = true;
            linuxSectionInfo.SectionScanTime = chronometer.GetElapsedTimeInSeconds();
            // A null list skips the record, but the scan itself still runs and its cards are
            // returned.
            sectionInfos?.Add(linuxSectionInfo);

            return soundCards;
        }

        private List<LinuxSoundCard> GetSoundCards(IDataSource ds)
        {
            var result = _soundCardCommands.GetSoundCardsWithLspciVm(ds, true);

            if (result.IsNullOrEmpty())
            {
                result = _soundCardCommands.GetSoundCardsWithLspciVm(ds, false);
            }

            if (result.IsNullOrEmpty())
            {
                result = _soundCardCommands.GetSoundCardsWithLshw(ds);
            }

            // HAL is tried only when IsHalAvailable reports it. If every source fails, the last
            // attempt's result is returned unchanged.
            if (result.IsNullOrEmpty() && _soundCardCommands.IsHalAvailable(ds))
            {
                result = GetSoundCardsWithHal(ds);
            }

            return result;
        }

        /// <summary>
        /// Does no HAL availability check of its own; GetSoundCards checks before calling it.
        /// </summary>
        public List<LinuxSoundCard> GetSoundCardsWithHal(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting soundcards with hal commands...");

            var halSoundCardNames = _soundCardCommands.GetSoundCardNamesWithHalFindByProperty(dataSource);

            var linuxSoundCards = new List<LinuxSoundCard>();
            foreach (var name in halSoundCardNames)
            {
                var halSoundCard = new LinuxSoundCard();
                // Name and Manufacturer are read from the parent, not from the listed name; the
                // parent string is stored as well.
                var parent = _soundCardCommands.GetParentWithHalGetProperty(dataSource, name);

                halSoundCard.Parent = parent;
                halSoundCard.Name = _soundCardCommands.GetCardWithHalGetProperty(dataSource, parent);
                halSoundCard.Manufacturer = _soundCardCommands.GetVendorWithHalGetProperty(dataSource, parent);

                linuxSoundCards.Add(halSoundCard);
            }

            return linuxSoundCards;
        }
    }
}
