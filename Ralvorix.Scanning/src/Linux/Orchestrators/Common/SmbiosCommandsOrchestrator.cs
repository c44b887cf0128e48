/*
 * Resolves which SMBIOS dump tool to run on the scanned host and packs its path and sudo flag into
 * a SmbiosCommandsInfo. GetSmbiosCommandInfo chooses smbios for Solaris and dmidecode otherwise,
 * walks that tool's lookup chain, throws LinuxCommandNotFoundException when the chain yields null,
 * then runs a check call on the path before returning. Each lookup chain tries its probes in a
 * fixed order and stops at the first non-empty result. All probing and checking go through the
 * injected ISmbiosCommandsCommon.
 */
using Ralvorix.IScanning.Linux.Commands.Common;
using Ralvorix.IScanning.Linux.Orchestrators.Common;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;
using System;

namespace Ralvorix.Scanning.Linux.Orchestrators.Common
{
    /// <summary>
    /// Implementer for the ISmbiosCommandsOrchestrator interface.
    /// </summary>
    public class SmbiosCommandsOrchestrator : ISmbiosCommandsOrchestrator
    {
        /// <summary>
        /// Source of every path probe and of the check call; the constructor rejects null, so this
        /// is never null afterwards.
        /// </summary>
        private readonly ISmbiosCommandsCommon _smbiosCommandsCommon;

        /// <summary>
        /// Initializes a new instance of the <see cref="SmbiosCommandsOrchestrator"/> class.
        /// </summary>
        /// <param name="smbiosCommandsCommon">smbios commands common implementer</param>
        public SmbiosCommandsOrchestrator(ISmbiosCommandsCommon smbiosCommandsCommon)
        {
            _smbiosCommandsCommon = smbiosCommandsCommon ?? throw new ArgumentNullException(nameof(smbiosCommandsCommon));
        }

        /// <inheritdoc />
        public SmbiosCommandsInfo GetSmbiosCommandInfo(IDataSource dataSource, bool isSolaris, bool isSudoAvailable)
        {
            // Only one of the two path properties is filled per call, matching the isSolaris
            // branch; the other keeps its default.
            var smbiosCommandInfo = new SmbiosCommandsInfo();
            string commandName;
            string commandPath;

            if (isSolaris)
            {
                commandName = "smbios";
                commandPath = GetSmbiosCommandPath(dataSource);
                smbiosCommandInfo.SmbiosCommandPath = commandPath ?? throw new LinuxCommandNotFoundException($"Couldn't find path for command: {commandName}");
                // On Solaris sudo is never used, whatever isSudoAvailable says.
                smbiosCommandInfo.RunAsSudo = false;
            }
            else
            {
                commandName = "dmidecode";
                commandPath = GetDmidecodeCommandPath(dataSource);
                smbiosCommandInfo.DmidecodeCommandPath = commandPath ?? throw new LinuxCommandNotFoundException($"Couldn't find path for command: {commandName}");
                // Elsewhere sudo follows the caller's flag, so dmidecode runs under sudo only when
                // sudo was reported available.
                smbiosCommandInfo.RunAsSudo = isSudoAvailable;
            }

            // Checked with the same sudo flag the later commands will use, so a path that only
            // works with sudo is judged the same way here. Both tools take "-t 0" (the BIOS
            // structure); the check argument is appended to the path, hence the leading space.
            _smbiosCommandsCommon.CheckSmbiosPath(dataSource, commandPath, " -t 0", smbiosCommandInfo.RunAsSudo);

            // Readers such as the enclosure orchestrator pick SmbiosCommandPath or
            // DmidecodeCommandPath by their own isSolaris flag, so they must pass the same value
            // used here or they read the unset property.
            return smbiosCommandInfo;
        }

        /// <inheritdoc />
        public string GetSmbiosCommandPath(IDataSource dataSource)
        {
            // Probe order is the command -v lookup with false, then the fixed /usr/sbin and /sbin
            // locations, then the command -v lookup again with true as the last resort.
            string path = _smbiosCommandsCommon.GetSmbiosPathWithCommandVSmbios(dataSource, false);
            // IsNullOrEmpty treats an empty string like null, so an empty probe result also moves
            // on to the next probe.
            if (string.IsNullOrEmpty(path))
            {
                path = _smbiosCommandsCommon.GetSmbiosPathWithUsrSbinSmbios(dataSource);
            }
            if (string.IsNullOrEmpty(path))
            {
                path = _smbiosCommandsCommon.GetSmbiosPathWithSbinSmbios(dataSource);
            }
            if (string.IsNullOrEmpty(path))
            {
                path = _smbiosCommandsCommon.GetSmbiosPathWithCommandVSmbios(dataSource, true);
            }

            // When every probe fails this returns the last probe's result, which
            // GetSmbiosCommandInfo turns into an exception if it is null.
            return path;
        }

        /// <inheritdoc />
        public string GetDmidecodeCommandPath(IDataSource dataSource)
        {
            // Same four-step order as the smbios chain: command -v with false, /usr/sbin, /sbin,
            // then command -v with true.
            string path = _smbiosCommandsCommon.GetDmidecodePathWithCommandVDmidecode(dataSource, false);
            if (string.IsNullOrEmpty(path))
            {
                path = _smbiosCommandsCommon.GetDmidecodePathWithUsrSbinDmidecode(dataSource);
            }

            if (string.IsNullOrEmpty(path))
            {
                path = _smbiosCommandsCommon.GetDmidecodePathWithSbinDmidecode(dataSource);
            }

            if (string.IsNullOrEmpty(path))
            {
                path = _smbiosCommandsCommon.GetDmidecodePathWithCommandVDmidecode(dataSource, true);
            }

            return path;
        }
    }
}
