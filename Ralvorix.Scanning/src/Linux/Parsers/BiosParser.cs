/*
 * Builds a LinuxBios from one of three command outputs: an AIX firmware listing and two
 * hardware-table listings. The AIX path searches trimmed lines for a firmware build line and
 * returns null when it finds none. The other two paths fill every field by key lookup and also
 * derive a UTC release date. Only the smbios path passes that date through the injected date-time
 * service.
 */
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Strings;
using System;
using System.Linq;

namespace Ralvorix.Scanning.Linux.Parsers
{
    public class BiosParser : IBiosParser
    {
        private readonly IDateTimeService _dateTimeService;

        public BiosParser(IDateTimeService dateTimeService)
        {
            // Only ParseBiosFromSmbios uses this service, but construction still requires it.
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }
        
        public LinuxBios ParseAixBiosFromLsmcode(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxCore, LogLevel.Verbose, nameof(ParseAixBiosFromLsmcode));

            // Trimming removes indentation and any '\r', so the prefix checks below can use
            // StartsWith.
            var lines = commandResult.Split('\n').Select(l => l.Trim()).ToList();

            // The presence of a "System Firmware level:" line decides which build prefix is tried
            // first. The build value itself is always read from a "Firmware Build:" line.
            var anyV = lines.Any(l => l.StartsWith("System Firmware level:"));
            string currV = $"{anyV}" == "True" ? "System " : "Service ";   // 'Dirty workaround' for making sure it always tries to check both the result for 'Service' and for 'System'.
            string otherV = currV == "System " ? "Service " : "System ";   // 'Dirty workaround' for making sure it always tries to check both the result for 'Service' and for 'System'.
            // If the first prefix finds nothing, the other is tried. For example, with no System
            // level line and a lone line "System Firmware Build: X1", "Service " fails and "System
            // " yields "X1".
            string version = GetVersionFromResult(lines, currV) ?? GetVersionFromResult(lines, otherV);

            if (!string.IsNullOrEmpty(version))
            {
                var bios = new LinuxBios
                {
                    Vendor = "IBM",
                    Version = version
                };
                return bios;
            }
            // Null here means neither prefix produced a non-empty build value.
            return null;
        }

        private static string GetVersionFromResult(System.Collections.Generic.List<string> resultLines, string firmwareType)
        {
            // The firmware type carries its trailing space, so the prefix becomes for example
            // "Service Firmware Build:".
            string prefix = $"{firmwareType}Firmware Build:";
            // Takes the first matching line and keeps the text after the prefix, trimmed. A
            // matching line with nothing after the prefix gives an empty string, which the check
            // below turns into null.
            string version = resultLines.FirstOrDefault(l => l.StartsWith(prefix))?.Substring(prefix.Length).Trim();
            if (!string.IsNullOrEmpty(version))
            {
                return version;
            }
            return null;
        }

        public LinuxBios ParseBiosFromDemidecode(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxCore, LogLevel.Verbose, nameof(ParseBiosFromDemidecode));

            var commandResultLines = commandResult.Split('\n');
            var bios = new LinuxBios
            {
                Vendor = commandResultLines.FindValue("Vendor", ':'),
                Version = commandResultLines.FindValue("Version", ':'),
                ReleaseDate = commandResultLines.FindValue("Release Date", ':'),
                Address = commandResultLines.FindValue("Address", ':'),
                RuntimeSize = commandResultLines.FindValue("Runtime Size", ':'),
                RomSize = commandResultLines.FindValue("ROM Size", ':')
            };
            // The parsed date is stored as is, with no date-time service conversion.
            bios.ReleaseDateUtc = bios.ReleaseDate.ConvertStringToDateTime();

            return bios;
        }

        public LinuxBios ParseBiosFromSmbios(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxCore, LogLevel.Verbose, nameof(ParseBiosFromSmbios));

            var commandResultLines = commandResult.Split('\n');
            var bios = new LinuxBios
            {
                Vendor = commandResultLines.FindValue("Vendor", ':'),
                Version = commandResultLines.FindValue("Firmware Revision", ':'),
                ReleaseDate = commandResultLines.FindValue("Release Date", ':'),
                Address = commandResultLines.FindValue("Address", ':'),
                RuntimeSize = commandResultLines.FindValue("Runtime Size", ':'),
                RomSize = commandResultLines.FindValue("ROM Size", ':')
            };
            var bestTimezoneReleaseDate = bios.ReleaseDate.ConvertStringToDateTime();
            // A date that fails to parse stays null. Otherwise the service converts it before it
            // is stored as UTC.
            bios.ReleaseDateUtc = bestTimezoneReleaseDate == null ? (DateTime?)null : _dateTimeService.DatabaseToUtcDateTime(bestTimezoneReleaseDate.Value);

            return bios;
        }
    }
}
