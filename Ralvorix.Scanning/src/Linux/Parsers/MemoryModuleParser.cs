/*
 * Turns Memory Module (SMBIOS type 6) text into LinuxMemoryModule records. The output is cut into
 * blocks by a caller-supplied regular expression with a 200 ms timeout, and seven labelled fields
 * are read from each block through FindValue. Blocks reporting an empty slot are then removed.
 */
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ralvorix.Scanning.Linux.Parsers
{
    public class MemoryModuleParser : IMemoryModuleParser
    {
        public List<LinuxMemoryModule> ParseMemoryModulesFromAnySmbiosCommands(string commandResult, string splitPattern)
        {
            Logger.LogSection(LogSection.SCAN, LogLevel.HIDDEN, "Start parsing SMBIOS 6 (Memory Module) with smbios data", LoggingType.BOTH);
            // Text before the first match of splitPattern also becomes a block, and so a module,
            // unless its InstalledSize matches the filter below.
            string[] smbios6 = Regex.Split(commandResult, splitPattern, RegexOptions.None, System.TimeSpan.FromMilliseconds(200));

            var memoryModules = new List<LinuxMemoryModule>();
            foreach (string commandSplit in smbios6)
            {
                string[] commandSplitAsLines = commandSplit.Split('\n');
                var memoryModule = new LinuxMemoryModule()
                {
                    Socket = commandSplitAsLines.FindValue("Socket Designation", ':'),
                    BankConnections = commandSplitAsLines.FindValue("Bank Connections", ':'),
                    CurrentSpeed = commandSplitAsLines.FindValue("Current Speed", ':'),
                    Type = commandSplitAsLines.FindValue("Type", ':'),
                    InstalledSize = commandSplitAsLines.FindValue("Installed Size", ':'),
                    EnabledSize = commandSplitAsLines.FindValue("Enabled Size", ':'),
                    ErrorStatus = commandSplitAsLines.FindValue("Error Status", ':')
                };

                memoryModules.Add(memoryModule);
            }

            // Empty slots are filtered on InstalledSize, which dmidecode prints as "Not Installed"
            // for them. Blocks with any other InstalledSize value are kept.
            memoryModules.RemoveAll(e => e.InstalledSize.EqualsOrdinalIgnoreCase("Not Installed"));

            return memoryModules;
        }
    }
}
