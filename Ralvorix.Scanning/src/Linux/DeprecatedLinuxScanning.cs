/*
 * Scans a host through a DeprecatedDataSource, running fixed shell commands one at a time and
 * feeding each output to a parser. Run trims the output and turns any thrown exception into a
 * logged null. Parse turns null, blank output, an empty collection or a parser exception into
 * null. Each list section then uses ?? to keep the value the result already held. Software tries
 * dpkg-query first and runs rpm only when dpkg gives nothing usable.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Scanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Parsers.Common;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Domain.Scanning.Enums;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.DateSources;

namespace Ralvorix.Scanning.Linux
{
    /// <summary>
    /// The older scan over a data source that returns raw output without an exit code: it runs one
    /// command per section and hands the output to the same parsers as LinuxScanning. A command
    /// that fails leaves its section empty.
    /// </summary>
    public class DeprecatedLinuxScanning
    {
        /// <summary>
        /// The only channel to the host; every command in the scan goes through it via Run.
        /// </summary>
        private readonly DeprecatedDataSource _dataSource;
        /// <summary>
        /// Receives every command or parser exception, so failures are logged instead of ending the
        /// scan.
        /// </summary>
        private readonly ScanLogger _scanLogger;

        public DeprecatedLinuxScanning(DeprecatedDataSource dataSource, ScanLogger scanLogger)
        {
            _dataSource = dataSource ?? throw new ArgumentNullException(nameof(dataSource));
            _scanLogger = scanLogger ?? throw new ArgumentNullException(nameof(scanLogger));
        }

        public DeprecatedLinuxScanResult ScanLinuxLocal(ILinux asset, ScanType scanType)
        {
            var result = new DeprecatedLinuxScanResult { IpAddress = asset.IpAddress };
            // One parser instance serves both system parses below.
            var systemParser = new SystemParser();
            // The uname fields take Run's trimmed text directly, with no parser, so a failed
            // command leaves that field null.
            result.System.NetworkNodeHostname = Run("uname -n");
            result.System.KernelName = Run("uname -s");
            result.System.KernelRelease = Run("uname -r");
            result.System.KernelVersion = Run("uname -v");
            result.System.MachineHardwareName = Run("uname -m");
            // No version text is fetched in this scan, so the release parser gets null for its
            // second input.
            result.System.OsRelease = Parse(Run("cat /etc/*release"), output => systemParser.ParseOsReleaseFromCatEtcRelease(output, null));
            // TotalMemory is a string, not a collection, so Parse returns null here only for blank
            // output or a parser exception.
            result.System.TotalMemory = Parse(Run("cat /proc/meminfo"), systemParser.ParseTotalMemoryFromCatProcMeminfo);
            // Copies the hostname, which is null if uname -n failed.
            result.AssetName = result.System.NetworkNodeHostname;

            // If lspci gives no output, an empty list or a parse error, the result keeps whatever
            // PciCards it held before. The same ?? fallback applies to the disk and network
            // sections below.
            result.PciCards = Parse(Run("lspci -vm"), new PciCardParser(new PciCardParsersCommon()).ParsePciCardsFromLspciVm) ?? result.PciCards;
            result.HardDisks = Parse(Run("df -kP"), new HardDiskParser().ParseHardDisks) ?? result.HardDisks;
            result.NetworkDetection = Parse(Run("/sbin/ip a"), new NetworkDetectionParser().ParseIpNetworkInterfaces) ?? result.NetworkDetection;
            // One parser serves both package managers. DummyDateTimeService is handed to it as its
            // date service.
            var softwareParser = new SoftwareParser(new DummyDateTimeService());
            // The ?? chain runs rpm only when dpkg-query gave blank output, failed or parsed to an
            // empty list. The single quotes stop the shell from expanding $ and %, and the doubled
            // backslash puts a literal \n into the command, which dpkg-query and rpm expand as a
            // newline. rpm therefore prints each package as seven lines (install time as a date
            // and as raw seconds) followed by two blank lines that separate the records.
            result.Software = Parse(Run("dpkg-query -f '${Package}|${Version}|${Architecture}|${binary:Summary}|${Installed-Size}\\n' -W"), softwareParser.ParseSoftwareFromDpkgQuery)
                              ?? Parse(Run("rpm -qa --queryformat '%{NAME}\\n%{VERSION}\\n%{RELEASE}\\n%{ARCH}\\n%{INSTALLTIME:date}\\n%{SUMMARY}\\n%{INSTALLTIME}\\n\\n\\n'"), softwareParser.ParseRpmSoftware)
                              ?? result.Software;
            return result;
        }

        /// <summary>
        /// Runs one command and returns its trimmed output, or null when the command throws.
        /// </summary>
        private string Run(string command)
        {
            try
            {
                // ?. keeps a null reply as null instead of throwing. Trim drops the surrounding
                // whitespace, including the final newline.
                return _dataSource.RunCommand(command)?.Trim();
            }
            catch (Exception exception)
            {
                // Logs the command text with the exception, so the failing command can be found.
                _scanLogger.LogToFile(exception, command);
                return null;
            }
        }

        /// <summary>
        /// Null for empty output or output the parser rejects, so the caller keeps its default.
        /// </summary>
        private T Parse<T>(string output, Func<string, T> parse) where T : class
        {
            // Blank output never reaches the parser. For example, output made only of whitespace
            // returns null at once.
            if (string.IsNullOrWhiteSpace(output))
            {
                return null;
            }

            try
            {
                var parsed = parse(output);
                // An empty list counts as no data. For example, if the dpkg-query parse yields 0
                // entries, Parse returns null and the rpm command runs next.
                return parsed is System.Collections.ICollection collection && collection.Count == 0 ? null : parsed;
            }
            catch (Exception exception)
            {
                // Here the raw output is logged, not the command, because the command itself
                // succeeded.
                _scanLogger.LogToFile(exception, output);
                return null;
            }
        }
    }
}
