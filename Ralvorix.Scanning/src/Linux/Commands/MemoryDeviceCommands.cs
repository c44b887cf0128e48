/*
 * Reads the SMBIOS memory device records through the shared SMBIOS helper and parses them into a
 * list of LinuxMemoryDevice. A SmbiosCommandsInfo bundle supplies the tool path, the sudo flag and
 * the pattern used to split the text into records. The smbios method uses its Smbios members and
 * the dmidecode method its Dmidecode members. Unlike the memory module class, each tool here has
 * its own parser method. Failures are logged and turned into an empty list.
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
    public class MemoryDeviceCommands : IMemoryDeviceCommands
    {
        private readonly ISmbiosCommandsCommon _smbiosCommandsCommon;
        private readonly IMemoryDeviceParser _memoryDeviceParser;

        public MemoryDeviceCommands(ISmbiosCommandsCommon smbiosCommandsCommon, IMemoryDeviceParser memoryDeviceParser)
        {
            _smbiosCommandsCommon = smbiosCommandsCommon ?? throw new ArgumentNullException(nameof(smbiosCommandsCommon));
            // A null parser raises ArgumentException rather than ArgumentNullException.
            _memoryDeviceParser = memoryDeviceParser ?? throw new ArgumentException(nameof(memoryDeviceParser));
        }

        /// <summary>
        /// A null smbiosCommandsInfo fails inside the try with a NullReferenceException, which the
        /// general catch logs at Error before returning an empty list.
        /// </summary>
        public List<LinuxMemoryDevice> GetMemoryDeviceWithSmbios(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo)
        {
            Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, "Running Memory Device command with smbios ...");

            try
            {
                string commandResult = _smbiosCommandsCommon.GetSmbiosData(dataSource, smbiosCommandsInfo.SmbiosCommandPath,
                    DmiType.MemoryDevice, smbiosCommandsInfo.RunAsSudo);

                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, $"Found Memory Device content: {commandResult}");

                // The split pattern comes from the same bundle as the path, so
                // SmbiosCommandSplitPattern must match what the smbios tool prints, not
                // dmidecode's output.
                return _memoryDeviceParser.ParseMemoryDevicesFromSmbios(commandResult, smbiosCommandsInfo.SmbiosCommandSplitPattern);
            }
            catch (LinuxException le)
            {
                // Expected failures are logged at Trace only, so they stay out of normal logs.
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, le.GetInnermostExceptionMessage());

                return new List<LinuxMemoryDevice>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Error, e.GetInnermostExceptionMessage());

                return new List<LinuxMemoryDevice>();
            }
        }

        /// <summary>
        /// Mirrors the smbios method but reads DmidecodeCommandPath and
        /// DmidecodeCommandSplitPattern and calls ParseMemoryDevicesFromDmidecode.
        /// </summary>
        public List<LinuxMemoryDevice> GetMemoryDeviceWithDmidecode(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo)
        {
            Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, "Running Memory Device command with dmidecode ...");

            try
            {
                string commandResult = _smbiosCommandsCommon.GetSmbiosData(dataSource, smbiosCommandsInfo.DmidecodeCommandPath,
                    DmiType.MemoryDevice, smbiosCommandsInfo.RunAsSudo);

                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, $"Found Memory Device content: {commandResult}");

                return _memoryDeviceParser.ParseMemoryDevicesFromDmidecode(commandResult, smbiosCommandsInfo.DmidecodeCommandSplitPattern);
            }
            catch (LinuxException le)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, le.GetInnermostExceptionMessage());

                return new List<LinuxMemoryDevice>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Error, e.GetInnermostExceptionMessage());

                // Returns a new empty list rather than null, matching the smbios method.
                return new List<LinuxMemoryDevice>();
            }
        }
    }
}
