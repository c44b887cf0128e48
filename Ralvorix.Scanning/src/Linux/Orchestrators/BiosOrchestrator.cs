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
    /// Implementer for IBiosOrchestrator
    /// </summary>
    public class BiosOrchestrator : IBiosOrchestrator
    {
        private readonly IBiosCommands _biosCommands;

        /// <summary>
        /// Initializes a new instance of the <see cref="BiosOrchestrator"/> class.
        /// </summary>
        /// <param name="biosCommands">the biosCommands that will be injected later</param>
        public BiosOrchestrator(IBiosCommands biosCommands)
        {
            _biosCommands = biosCommands;
        }

        /// <inheritdoc />
        public LinuxBios GetBiosInfo(IDataSource dataSource, bool isSolaris, bool isAix, SmbiosCommandsInfo smbiosCommandsInfo, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.Supplemental, LogLevel.Low, "Linux BIOS orchestrator", LoggingType.ReportOnly);

            // A null command info is tolerated only on AIX; then the section is still timed and
            // recorded, and the internal call returns no BIOS data.
            if (smbiosCommandsInfo == null && !isAix)
            {
                return null;
            }

            var linuxBiosSectionInfo = new LinuxSectionInfo(LinuxSection.Bios);
            var chronometer = new ExecutionChronometer();
            // The command call runs inside the chronometer so the recorded scan time covers only
            // the shell work, not logging or section setup.
            var scannedLinuxBios = chronometer.MeasureExecutionDuration(() => GetBiosInfoInternal(dataSource, isSolaris, smbiosCommandsInfo));

            linuxBiosSectionInfo.SectionScanned = true;
            linuxBiosSectionInfo.SectionScanTime = chronometer.GetElapsedTimeInSeconds();
            // The section is recorded as scanned even when the command returned null; a null list
            // skips recording without failing the scan.
            sectionInfos?.Add(linuxBiosSectionInfo);

            return scannedLinuxBios;
        }

        private LinuxBios GetBiosInfoInternal(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo)
        {
            LinuxBios biosInfo;
            if (smbiosCommandsInfo == null)
            {
                return null;
            }

            // Solaris uses the smbios path; every other platform uses dmidecode, so each branch
            // needs its own path set on the command info.
            if (isSolaris)
            {
                biosInfo = _biosCommands.GetBiosWithSmbios(dataSource, smbiosCommandsInfo.SmbiosCommandPath, smbiosCommandsInfo.RunAsSudo);
            }
            else
            {
                biosInfo = _biosCommands.GetBiosWithDmidecode(dataSource, smbiosCommandsInfo.DmidecodeCommandPath, smbiosCommandsInfo.RunAsSudo);
            }

            return biosInfo;
        }
    }
}
