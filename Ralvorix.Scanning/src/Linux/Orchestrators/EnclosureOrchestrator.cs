/*
 * Reads enclosure data from the SMBIOS tool chosen earlier and records how long the read took.
 * GetEnclosureInfo returns null and records nothing when no command info is given; otherwise it
 * times the internal call, marks the section scanned with its elapsed seconds and appends it to
 * the caller's list. The internal method picks the smbios or dmidecode path from the info by
 * isSolaris.
 */
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DataSource;
using System.Collections.Generic;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    /// <summary>
    /// Implementer for IEnclosureOrchestrator
    /// </summary>
    public class EnclosureOrchestrator : IEnclosureOrchestrator
    {
        /// <summary>
        /// Runs the actual enclosure tool; assigned once in the constructor.
        /// </summary>
        private readonly IEnclosureCommands _enclosureCommands;

        /// <summary>
        /// Initializes a new instance of the <see cref="EnclosureOrchestrator"/> class.
        /// </summary>
        /// <param name="enclosureCommands">the enclosureCommands that will be injected later</param>
        public EnclosureOrchestrator(IEnclosureCommands enclosureCommands)
        {
            _enclosureCommands = enclosureCommands;
        }

        /// <inheritdoc />
        public LinuxEnclosure GetEnclosureInfo(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.Supplemental, LogLevel.Low, "Linux enclosure orchestrator", LoggingType.ReportOnly);

            // With no command info the section is not added to sectionInfos at all, so it is
            // absent rather than listed.
            if (smbiosCommandsInfo == null)
            {
                return null;
            }

            var sectionInfo = new LinuxSectionInfo(LinuxSection.Enclosure);
            var chronometer = new ExecutionChronometer();
            // The lambda runs inside MeasureExecutionDuration, which hands back its return value,
            // so the timing covers only the tool call.
            var enclosure = chronometer.MeasureExecutionDuration(() => GetEnclosureInfoInternal(dataSource, isSolaris, smbiosCommandsInfo));

            // Marked scanned even when the tool returned null; scanned means attempted, not
            // successful.
            sectionInfo.SectionScanned = true;
            sectionInfo.SectionScanTime = chronometer.GetElapsedTimeInSeconds();
            // A null list is allowed; the section record is then simply discarded.
            sectionInfos?.Add(sectionInfo);

            return enclosure;
        }

        private LinuxEnclosure GetEnclosureInfoInternal(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo)
        {
            LinuxEnclosure enclosureInfo;
            // isSolaris must match the value used to build the info, because only the matching
            // path property was filled.
            if (isSolaris)
            {
                enclosureInfo = _enclosureCommands.GetEnclosureWithSmbios(dataSource, smbiosCommandsInfo.SmbiosCommandPath, smbiosCommandsInfo.RunAsSudo);
            }
            else
            {
                enclosureInfo = _enclosureCommands.GetEnclosureWithDmidecode(dataSource, smbiosCommandsInfo.DmidecodeCommandPath, smbiosCommandsInfo.RunAsSudo);
            }

            return enclosureInfo;
        }
    }
}
