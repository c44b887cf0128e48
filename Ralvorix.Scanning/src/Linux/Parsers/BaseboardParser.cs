/*
 * Turns the text output of two hardware-listing commands into a LinuxBaseboard by splitting it
 * into lines and looking up each field by its key with ':' as the separator. The two methods read
 * the same keys except for the product name, which comes from "Product Name" in the dmidecode
 * output and from "Board" in the smbios output. How a key is matched, and what a missing key
 * yields, is decided by FindValue.
 */
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Linux.Parsers
{
    public class BaseboardParser : IBaseboardParser
    {
        public LinuxBaseboard ParseBaseBoardFromDemidecode(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxCore, LogLevel.Verbose, nameof(ParseBaseBoardFromDemidecode));

            // Splitting on '\n' alone keeps a trailing '\r' on lines of CRLF output. A null result
            // throws here.
            var commandResultLines = commandResult.Split('\n');

            var baseBoard = new LinuxBaseboard
            {
                Manufacturer = commandResultLines.FindValue("Manufacturer", ':'),
                ProductName = commandResultLines.FindValue("Product Name", ':'),
                Version = commandResultLines.FindValue("Version", ':'),
                SerialNumber = commandResultLines.FindValue("Serial Number", ':'),
                LocationInChassis = commandResultLines.FindValue("Location In Chassis", ':'),
                Type = commandResultLines.FindValue("Type", ':')
            };

            return baseBoard;
        }

        public LinuxBaseboard ParseBaseBoardFromSmbios(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxCore, LogLevel.Verbose, nameof(ParseBaseBoardFromSmbios));

            // Same line splitting as the dmidecode path, so a null result also throws here.
            var commandResultLines = commandResult.Split('\n');

            var baseBoard = new LinuxBaseboard
            {
                Manufacturer = commandResultLines.FindValue("Manufacturer", ':'),
                ProductName = commandResultLines.FindValue("Board", ':'),
                Version = commandResultLines.FindValue("Version", ':'),
                SerialNumber = commandResultLines.FindValue("Serial Number", ':'),
                LocationInChassis = commandResultLines.FindValue("Location In Chassis", ':'),
                Type = commandResultLines.FindValue("Type", ':')
            };

            return baseBoard;
        }
    }
}
