/*
 * Reads the SMBIOS memory module records through the shared helper and parses them into
 * LinuxMemoryModule entries. Both methods call GetSmbiosData with DmiType.MemoryModule and then
 * the same parser method, ParseMemoryModulesFromAnySmbiosCommands. They differ only in which path
 * and split pattern they take from SmbiosCommandsInfo, while RunAsSudo is shared. Any exception
 * inside the try ends in a new empty list, logged at Trace for LinuxException and at Error
 * otherwise.
 */
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Commands.Common;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Exceptions;
using System;
using System.Collections.Generic;

namespace Ralvorix.Scanning.Linux.Commands
{
    public class MemoryModuleCommands : IMemoryModuleCommands
    {
        private readonly ISmbiosCommandsCommon _smbiosCommandsCommon;
        private readonly IMemoryModuleParser _memoryModuleParser;

        public MemoryModuleCommands(ISmbiosCommandsCommon smbiosCommandsCommon, IMemoryModuleParser memoryModuleParser)
        {
            _smbiosCommandsCommon = smbiosCommandsCommon ?? throw new ArgumentNullException(nameof(smbiosCommandsCommon));
            // A null parser raises ArgumentException rather than ArgumentNullException.
            _memoryModuleParser = memoryModuleParser ?? throw new ArgumentException(nameof(memoryModuleParser));
        }

        /// <summary>
        /// A null smbiosCommandsInfo throws inside the try and so ends in an empty list logged at
        /// Error.
        /// </summary>
        public List<LinuxMemoryModule> GetMemoryModuleWithSmbios(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo)
        {
            Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, "Running Memory Module command with smbios ...");

            try
            {
                string commandResult = _smbiosCommandsCommon.GetSmbiosData(dataSource, smbiosCommandsInfo.SmbiosCommandPath,
                    DmiType.MemoryModule, smbiosCommandsInfo.RunAsSudo);

                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, $"Found Memory Module content: {commandResult}");

                // The split pattern is the only tool-specific argument the shared parser receives,
                // since the parse method is the same for both tools.
                return _memoryModuleParser.ParseMemoryModulesFromAnySmbiosCommands(commandResult, smbiosCommandsInfo.SmbiosCommandSplitPattern);
            }
            catch (LinuxException le)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, le.GetInnermostExceptionMessage());

                return new List<LinuxMemoryModule>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Error, e.GetInnermostExceptionMessage());

                return new List<LinuxMemoryModule>();
            }
        }

        /// <summary>
        /// Same as the smbios method but with DmidecodeCommandPath and
        /// DmidecodeCommandSplitPattern; RunAsSudo applies to both tools alike.
        /// </summary>
        public List<LinuxMemoryModule> GetMemoryModuleWithDmidecode(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo)
        {
            Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, "Running Memory Module command with dmidecode ...");

            try
            {
                string commandResult = _smbiosCommandsCommon.GetSmbiosData(dataSource, smbiosCommandsInfo.DmidecodeCommandPath,
                    DmiType.MemoryModule, smbiosCommandsInfo.RunAsSudo);

                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, $"Found Memory Module content: {commandResult}");

                return _memoryModuleParser.ParseMemoryModulesFromAnySmbiosCommands(commandResult, smbiosCommandsInfo.DmidecodeCommandSplitPattern);
            }
            catch (LinuxException le)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, le.GetInnermostExceptionMessage());

                return new List<LinuxMemoryModule>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Error, e.GetInnermostExceptionMessage());

                // An empty list is returned here too, so callers need no null check for either
                // tool.
                return new List<LinuxMemoryModule>();
            }
        }
    }
}
