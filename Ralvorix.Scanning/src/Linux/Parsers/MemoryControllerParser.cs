/*
 * Reads Physical Memory Array (SMBIOS type 16) fields from command text: the output is split on
 * '\n' and FindValue is asked for each label with ':' as separator.
 */
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;
using Ralvorix.Scanning.Linux.Parsers.Common;

namespace Ralvorix.Scanning.Linux.Parsers
{
    public class MemoryControllerParser : IMemoryControllerParser
    {
        /// <summary>
        /// The output is not split into blocks, so with several arrays in the text FindValue
        /// decides which one supplies each value. When the helper finds every string property
        /// blank, the caller gets null rather than an empty controller.
        /// </summary>
        public LinuxMemoryController ParseMemoryControllerFromAnySmbiosCommands(string commandResult)
        {
            Logger.LogSection(LogSection.SCAN, LogLevel.HIDDEN, "Start parsing SMBIOS16 (Physical Memory Array)", LoggingType.BOTH);
            string[] commandResultAsLines = commandResult.Split('\n');

            var memoryController = new LinuxMemoryController();

            memoryController.SupportedInterleave = commandResultAsLines.FindValue("Supported Interleave", ':');
            memoryController.CurrentInterleave = commandResultAsLines.FindValue("Current Interleave", ':');
            memoryController.MaxMemoryModuleSize = commandResultAsLines.FindValue("Maximum Memory Module Size", ':');
            memoryController.MaxTotalMemorySize = commandResultAsLines.FindValue("Maximum Total Memory Size", ':');
            memoryController.MemoryModuleVoltage = commandResultAsLines.FindValue("Memory Module Voltage", ':');
            memoryController.NumberOfSlots = commandResultAsLines.FindValue("Number Of Memory Devices", ':');
            memoryController.SupportedSpeeds = commandResultAsLines.FindValue("Supported Speeds", ':');
            memoryController.SupportedMemTypes = commandResultAsLines.FindValue("Supported Memory Types", ':');

            if (!ParsersHelper.AreAllStringPropertiesNullOrWhiteSpace(memoryController))
            {
                return memoryController;
            }

            return null;
        }
    }
}
