/*
 * Fetches the SMBIOS memory controller record through the shared SMBIOS helper and turns the text
 * into one LinuxMemoryController. Both methods take the same path: GetSmbiosData with
 * DmiType.MemoryController, a trace log, then ParseMemoryControllerFromAnySmbiosCommands. They
 * differ only in the tool path passed in and the log wording. Unlike the list-returning command
 * classes, a failure here yields null, so callers must check for it.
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

namespace Ralvorix.Scanning.Linux.Commands
{
    public class MemoryControllerCommands : IMemoryControllerCommands
    {
        private readonly ISmbiosCommandsCommon _smbiosCommandsCommon;
        private readonly IMemoryControllerParser _memoryControllerParser;

        public MemoryControllerCommands(ISmbiosCommandsCommon smbiosCommandsCommon, IMemoryControllerParser memoryControllerParser)
        {
            _smbiosCommandsCommon = smbiosCommandsCommon ?? throw new ArgumentNullException(nameof(smbiosCommandsCommon));
            // A null parser raises ArgumentException with the parameter name as its message, not
            // the ArgumentNullException used for the helper above.
            _memoryControllerParser = memoryControllerParser ?? throw new ArgumentException(nameof(memoryControllerParser));
        }

        /// <summary>
        /// Both smbiosPath and useSudo are forwarded unchanged to GetSmbiosData.
        /// </summary>
        public LinuxMemoryController GetMemoryControllerWithSmbios(IDataSource dataSource, string smbiosPath, bool useSudo)
        {
            Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, "Running Memory Controller command with smbios ...");

            try
            {
                string commandResult = _smbiosCommandsCommon.GetSmbiosData(dataSource, smbiosPath, DmiType.MemoryController, useSudo);

                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, $"Found Memory Controller content: {commandResult}");

                // No check runs between fetching and parsing; the helper's output goes straight to
                // the parser.
                return _memoryControllerParser.ParseMemoryControllerFromAnySmbiosCommands(commandResult);
            }
            catch (LinuxException le)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, le.GetInnermostExceptionMessage());

                // Null marks both expected and unexpected failures alike.
                return null;
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Error, e.GetInnermostExceptionMessage());

                return null;
            }
        }

        /// <summary>
        /// Identical to GetMemoryControllerWithSmbios except that the dmidecode path is passed, and
        /// the same parser method handles the output of either tool.
        /// </summary>
        public LinuxMemoryController GetMemoryControllerWithDmidecode(IDataSource dataSource, string dmidecodePath, bool useSudo)
        {
            Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, "Running Memory Controller command with dmidecode ...");

            try
            {
                string commandResult = _smbiosCommandsCommon.GetSmbiosData(dataSource, dmidecodePath, DmiType.MemoryController, useSudo);

                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, $"Found Memory Controller content: {commandResult}");

                return _memoryControllerParser.ParseMemoryControllerFromAnySmbiosCommands(commandResult);
            }
            catch (LinuxException le)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, le.GetInnermostExceptionMessage());

                return null;
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Error, e.GetInnermostExceptionMessage());

                return null;
            }
        }
    }
}
