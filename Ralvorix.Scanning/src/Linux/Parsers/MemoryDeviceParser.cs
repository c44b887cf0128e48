/*
 * Turns Memory Device (SMBIOS type 17) text into LinuxMemoryDevice records. Both methods cut the
 * output into blocks with a caller-supplied regular expression and read the same twelve labelled
 * fields from each block's lines through FindValue. They then drop devices whose Size equals "No
 * Module Installed" under EqualsOrdinalIgnoreCase. The two differ only in their log message.
 */
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ralvorix.Scanning.Linux.Parsers
{
    public class MemoryDeviceParser : IMemoryDeviceParser
    {
        /// <summary>
        /// Regex.Split also returns the text before the first match, so any preamble becomes a
        /// device of its own and is kept unless its Size matches the filter. The pattern runs with
        /// a 200 ms timeout, and exceeding it throws RegexMatchTimeoutException.
        /// </summary>
        public List<LinuxMemoryDevice> ParseMemoryDevicesFromDmidecode(string commandResult, string splitPattern)
        {
            Logger.LogSection(LogSection.SCAN, LogLevel.HIDDEN, "Start parsing SMBIOS17 (Memory Device) from dmidecode", LoggingType.BOTH);
            string[] smbios17 = Regex.Split(commandResult, splitPattern, RegexOptions.None, System.TimeSpan.FromMilliseconds(200));

            var memoryDevices = new List<LinuxMemoryDevice>();

            foreach (string commandSplit in smbios17)
            {
                // Labels are looked up within this block only, so a value never comes from a
                // neighbouring device.
                string[] commandSplitAsLines = commandSplit.Split('\n');

                var memoryDevice = new LinuxMemoryDevice()
                {
                    TotalWidth = commandSplitAsLines.FindValue("Total Width", ':'),
                    DataWidth = commandSplitAsLines.FindValue("Data Width", ':'),
                    Size = commandSplitAsLines.FindValue("Size", ':'),
                    FormFactor = commandSplitAsLines.FindValue("Form Factor", ':'),
                    Set = commandSplitAsLines.FindValue("Set", ':'),
                    Locator = commandSplitAsLines.FindValue("Locator", ':'),
                    BankLocator = commandSplitAsLines.FindValue("Bank Locator", ':'),
                    Type = commandSplitAsLines.FindValue("Type", ':'),
                    TypeDetail = commandSplitAsLines.FindValue("Type Detail", ':'),
                    Speed = commandSplitAsLines.FindValue("Speed", ':'),
                    Manufacturer = commandSplitAsLines.FindValue("Manufacturer", ':'),
                    SerialNumber = commandSplitAsLines.FindValue("Serial Number", ':')
                };

                memoryDevices.Add(memoryDevice);
            }

            // Runs after every block is mapped, so the filter sees all devices, including the
            // preamble block.
            memoryDevices.RemoveAll(e => e.Size.EqualsOrdinalIgnoreCase("No Module Installed"));

            return memoryDevices;
        }

        /// <summary>
        /// Same steps and fields as ParseMemoryDevicesFromDmidecode, so a change to the field list
        /// or the empty-slot filter has to be made in both.
        /// </summary>
        public List<LinuxMemoryDevice> ParseMemoryDevicesFromSmbios(string commandResult, string splitPattern)
        {
            Logger.LogSection(LogSection.SCAN, LogLevel.HIDDEN, "Start parsing SMBIOS17 (Memory Device) from smbios equivalents", LoggingType.BOTH);
            string[] smbios17 = Regex.Split(commandResult, splitPattern, RegexOptions.None, System.TimeSpan.FromMilliseconds(200));

            var memoryDevices = new List<LinuxMemoryDevice>();

            foreach (string commandSplit in smbios17)
            {
                string[] commandSplitAsLines = commandSplit.Split('\n');

                var memoryDevice = new LinuxMemoryDevice()
                {
                    TotalWidth = commandSplitAsLines.FindValue("Total Width", ':'),
                    DataWidth = commandSplitAsLines.FindValue("Data Width", ':'),
                    Size = commandSplitAsLines.FindValue("Size", ':'),
                    FormFactor = commandSplitAsLines.FindValue("Form Factor", ':'),
                    Set = commandSplitAsLines.FindValue("Set", ':'),
                    Locator = commandSplitAsLines.FindValue("Locator", ':'),
                    BankLocator = commandSplitAsLines.FindValue("Bank Locator", ':'),
                    Type = commandSplitAsLines.FindValue("Type", ':'),
                    TypeDetail = commandSplitAsLines.FindValue("Type Detail", ':'),
                    Speed = commandSplitAsLines.FindValue("Speed", ':'),
                    Manufacturer = commandSplitAsLines.FindValue("Manufacturer", ':'),
                    SerialNumber = commandSplitAsLines.FindValue("Serial Number", ':')
                };

                memoryDevices.Add(memoryDevice);
            }

            memoryDevices.RemoveAll(e => e.Size.EqualsOrdinalIgnoreCase("No Module Installed"));

            return memoryDevices;
        }
    }
}
