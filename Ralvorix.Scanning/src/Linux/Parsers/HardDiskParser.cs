/*
 * Turns the text output of Linux disk listing commands into LinuxHardDisk records, and lsblk JSON
 * into LinuxPhysicalHardDisk records. ParseHardDisks picks a row parser from the raw text. Output
 * containing "-Pk" is digit-filtered, merged and read by ParseLinesFromAwkScript, which scales
 * sizes to bytes. Output with a "filesystem":" marker goes to ParseLinesFromBlockSizeCommand.
 * Anything else loses its first line, has wrapped rows merged and is read by column position in
 * ConvertDfOutputToDisks. The lsblk path stands apart and keeps only entries of type "disk".
 */
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Dto;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ralvorix.Scanning.Linux.Parsers
{
    public class HardDiskParser : IHardDiskParser
    {
        /// <summary>
        /// The "-Pk" test wins, so such output never reaches the marker check. Marker output
        /// returns before MergeSplitLines runs, so its wrapped rows are not joined.
        /// </summary>
        public List<LinuxHardDisk> ParseHardDisks(string commandResult)
        {
            Logger.LogSection(LogSection.SCAN, LogLevel.HIDDEN, "Start parsing hard disks", LoggingType.BOTH);

            // Set when the output text contains "-Pk", compared through CaseInsensitiveContains,
            // so it depends on the command line appearing in the output. The flag also decides how
            // PrepareLinesForParsing trims lines.
            var dfBlockSizeOutput = commandResult.CaseInsensitiveContains("-Pk");
            var lines = PrepareLinesForParsing(commandResult, dfBlockSizeOutput);

            bool isOutputFromAwkScript = !dfBlockSizeOutput && HasSingleLineOutputFormat(lines);

            if (isOutputFromAwkScript)
            {
                return ParseLinesFromBlockSizeCommand(lines);
            }

            lines = MergeSplitLines(lines);

            if (dfBlockSizeOutput)
            {
                return ParseLinesFromAwkScript(lines);
            }

            // With "-T" there is an extra Type column between the filesystem and the size, and the
            // column indexes shift by one. The output carries the command only where the shell
            // echoes it; the header names the column.
            return ConvertDfOutputToDisks(lines, commandResult.Contains("-T") || commandResult.Contains(" Type "));
        }

        /// <summary>
        /// Splits on '\n' only. In the "-Pk" case only lines holding at least one digit are kept; a
        /// header such as one with "1024-blocks" survives here but fails the size parse later and
        /// is skipped. Otherwise the first line is dropped as a header, and List.Remove deletes
        /// only the first empty line; later filters handle the rest.
        /// </summary>
        private List<string> PrepareLinesForParsing(string commandResult, bool dfBlockSizeOutput)
        {
            var commandResultAsLines = commandResult.Split('\n').ToList();
            if (dfBlockSizeOutput)
            {
                commandResultAsLines = commandResultAsLines.Where(e => e.Any(char.IsDigit)).ToList();
            }
            else
            {
                commandResultAsLines.RemoveAt(0);
                commandResultAsLines.Remove(string.Empty);
            }

            return commandResultAsLines;
        }

        /// <summary>
        /// Token 0 is the filesystem, 1 the size, 2 the available amount and 3 must end with '%'.
        /// Tokens from index 6 on are joined with spaces into the mount point, and tokens 4 and 5
        /// are not read. Used is size minus available, so "1000" and "400" give "600". Lines with
        /// fewer than seven tokens, no '%' or non-decimal numbers are logged and skipped.
        /// </summary>
        private static List<LinuxHardDisk> ParseLinesFromBlockSizeCommand(List<string> lines)
        {
            var hardDisks = new List<LinuxHardDisk>();
            foreach (string line in lines)
            {
                decimal size, available;
                string[] splittedLine = line.Trim().Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (splittedLine.Length < 7 || !splittedLine[3].EndsWith("%") ||
                    !decimal.TryParse(splittedLine[1], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out size) ||
                    !decimal.TryParse(splittedLine[2], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out available))
                {
                    Logger.LogSection(LogSection.SCAN, LogLevel.HIDDEN, "Unexpected number of splitted line parts. Skipping line '" + line + "'", LoggingType.BOTH);
                    continue;
                }

                hardDisks.Add(new LinuxHardDisk()
                {
                    Filesystem = splittedLine[0],
                    Type = string.Empty,
                    Size = splittedLine[1],
                    Used = ((size - available)).ToString(CultureInfo.InvariantCulture),
                    Available = splittedLine[2],
                    Percentage = splittedLine[3],
                    MountedOn = string.Join(" ", splittedLine.Skip(6))
                });
            }

            return hardDisks;
        }

        /// <summary>
        /// Lower-cases each line and needs a quote right after the colon, so a spaced form like
        /// "filesystem": " does not match.
        /// </summary>
        private static bool HasSingleLineOutputFormat(List<string> lines)
        {
            return lines.Any(e => e.ToLower().Contains("\"filesystem\":\""));
        }

        /// <summary>
        /// Rejoins rows the command wrapped. A non-empty line without whitespace is held, and the
        /// next line with whitespace is appended after one space: "/dev/mapper/long-name" then "
        /// 2048 1024 1024 50% /data" becomes "/dev/mapper/long-name 2048 1024 1024 50% /data". A
        /// value still held at the end is emitted on its own.
        /// </summary>
        public List<string> MergeSplitLines(List<string> lines)
        {
            var mergedLines = new List<string>();
            var currentLine = string.Empty;
            foreach (var line in lines.Where(e => !string.IsNullOrEmpty(e)))
            {
                // Line contains whitespace, meaning it holds the values of a row.
                if (line.Any(char.IsWhiteSpace))
                {
                    if (!string.IsNullOrWhiteSpace(currentLine))
                    {
                        currentLine = currentLine + " " + line.Trim();
                        mergedLines.Add(currentLine);
                        currentLine = string.Empty;
                    }
                    else
                    {
                        mergedLines.Add(line.Trim());
                    }
                }
                else
                {
                    currentLine = currentLine + (!string.IsNullOrWhiteSpace(currentLine) && currentLine.Length > 0 ? " " : string.Empty) + line.Trim();
                }
            }

            if (!string.IsNullOrWhiteSpace(currentLine))
            {
                mergedLines.Add(currentLine);
            }

            return mergedLines;
        }

        /// <summary>
        /// Locates numbers instead of using fixed indexes, so filesystem and mount names may
        /// contain spaces. With the type column, "/dev/sda1 ext4 10240 5120 5120 50% /boot" gives
        /// filesystem "/dev/sda1", type "ext4", size 10240, used 5120, available 5120, "50%" and
        /// mount "/boot". A row needs four tokens from firstNumericIndex on.
        /// </summary>
        public List<LinuxHardDisk> ConvertDfOutputToDisks(List<string> lines, bool outputContainsTypeColumn)
        {
            var hardDisks = new List<LinuxHardDisk>();
            foreach (var currentLine in lines)
            {
                var linuxHardDisk = new LinuxHardDisk();

                if (string.IsNullOrWhiteSpace(currentLine) || currentLine.StartsWith("tmpfs"))
                {
                    continue;
                }

                var splits = currentLine.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
                // The search starts at index 1, so the first token always counts toward the
                // filesystem.
                int firstNumericIndex = splits.FindIndex(1, IsNumeric);
                // Normally the percentage, because mount tokens start with '/' or a letter. Tokens
                // ending "50% /mnt/my disk" give mount point "/mnt/my disk".
                int lastNumericIndex = splits.FindLastIndex(e => !char.IsLetter(e[0]) && e[0] != '/');

                // Numeric value not found, or the potential file location has no separators
                if (lastNumericIndex == -1 || firstNumericIndex == -1) continue;

                int endOfSharedDriveIndex = outputContainsTypeColumn ? firstNumericIndex - 2 : firstNumericIndex - 1;

                var filesystem = string.Join(" ", splits.Take(endOfSharedDriveIndex + 1));
                var mountedOn = string.Join(" ", splits.Skip(lastNumericIndex + 1));

                linuxHardDisk.Filesystem = filesystem;
                linuxHardDisk.Type = outputContainsTypeColumn ? splits[firstNumericIndex - 1] : string.Empty;
                linuxHardDisk.Size = splits[firstNumericIndex];
                linuxHardDisk.Used = splits[firstNumericIndex + 1];
                linuxHardDisk.Available = splits[firstNumericIndex + 2];
                linuxHardDisk.Percentage = splits[firstNumericIndex + 3];
                linuxHardDisk.MountedOn = mountedOn;

                hardDisks.Add(linuxHardDisk);
            }

            return hardDisks;
        }

        /// <summary>
        /// A leading digit is required, so "-1" is not numeric; with only AllowDecimalPoint, "12.5"
        /// parses but "1,024" does not.
        /// </summary>
        private static bool IsNumeric(string str)
        {
            return char.IsDigit(str[0]) && double.TryParse(str, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double _);
        }

        /// <summary>
        /// Reads filesystem, size, used, available and percentage. When the first token contains
        /// ':', the filesystem is the first two tokens and later indexes shift by one. Sizes are
        /// multiplied by 1048576 (1024 × 1024), so "2048" becomes "2147483648". MountedOn is not
        /// set. A row needs five tokens, six in the colon case.
        /// </summary>
        private static List<LinuxHardDisk> ParseLinesFromAwkScript(List<string> lines)
        {
            var hardDisks = new List<LinuxHardDisk>();
            const int megaByteToByteMultiplier = 1048576;
            foreach (string line in lines)
            {
                var linuxHardDisk = new LinuxHardDisk();
                Logger.LogSection(LogSection.SCAN, LogLevel.HIDDEN, "Raw parse output: " + line, LoggingType.BOTH);
                var splittedLine = line
                    .Split(' ')
                    .Where(x => !string.IsNullOrEmpty(x))
                    .ToList();
                int indexOffset = 0;
                if (splittedLine[0].Contains(":"))
                {
                    indexOffset = 1;
                    linuxHardDisk.Filesystem = splittedLine[0] + " " + splittedLine[1];
                }
                else
                {
                    linuxHardDisk.Filesystem = splittedLine[0] ?? string.Empty;
                }

                decimal size, used, available;
                var sizeString = splittedLine[1 + indexOffset];

                // The values are parsed as decimals with the invariant culture, so large byte
                // counts keep every digit. A line whose values cannot be read is logged and skipped.
                if (!decimal.TryParse(sizeString, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out size) ||
                    !decimal.TryParse(splittedLine[2 + indexOffset], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out used) ||
                    !decimal.TryParse(splittedLine[3 + indexOffset], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out available))
                {
                    Logger.LogSection(LogSection.SCAN, LogLevel.HIDDEN, "Unparsable size values. Skipping line '" + line + "'", LoggingType.BOTH);
                    continue;
                }

                size *= megaByteToByteMultiplier;
                used *= megaByteToByteMultiplier;
                available *= megaByteToByteMultiplier;

                linuxHardDisk.Size = size.ToString(CultureInfo.InvariantCulture);
                linuxHardDisk.Used = used.ToString(CultureInfo.InvariantCulture);
                linuxHardDisk.Available = available.ToString(CultureInfo.InvariantCulture);
                linuxHardDisk.Percentage = splittedLine[4 + indexOffset] ?? string.Empty;
                Logger.LogSection(LogSection.SCAN, LogLevel.HIDDEN, "Parsed filesystem: " + linuxHardDisk.Filesystem, LoggingType.BOTH);

                hardDisks.Add(linuxHardDisk);
            }

            return hardDisks;
        }

        /// <summary>
        /// A null deserialization result, as for the JSON literal null, yields an empty list; text
        /// that is not valid JSON raises the library's exception to the caller.
        /// </summary>
        public List<LinuxPhysicalHardDisk> ParsePhysicalHardDisksFromLsblk(string commandResult)
        {
            Logger.LogSection(LogSection.SCAN, LogLevel.HIDDEN, "Start parsing hard disks from lsblk", LoggingType.BOTH);
            var lsBlkResult = JsonConvert.DeserializeObject<BlockDeviceDto>(commandResult);

            if (lsBlkResult == null)
            {
                return new List<LinuxPhysicalHardDisk>();
            }

            return MapBlockDevices(lsBlkResult);
        }

        /// <summary>
        /// Keeps, in list order, only entries whose Type equals "disk" by case-sensitive
        /// comparison.
        /// </summary>
        private static List<LinuxPhysicalHardDisk> MapBlockDevices(BlockDeviceDto lsBlkResult)
        {
            var result = new List<LinuxPhysicalHardDisk>();
            foreach (BlockDevice lsBlkResultBlockdevices in lsBlkResult.BlockDevices.Where(x => x.Type == "disk"))
            {
                var hardDisk = MapBlockDevice(lsBlkResultBlockdevices);
                result.Add(hardDisk);
            }

            return result;
        }

        /// <summary>
        /// Strings are trimmed and null ones stay null; Size and Hotplug are copied unchanged.
        /// </summary>
        private static LinuxPhysicalHardDisk MapBlockDevice(BlockDevice blockDevice)
        {
            return new LinuxPhysicalHardDisk()
            {
                Name = blockDevice.Name?.Trim(),
                Size = blockDevice.Size,
                State = blockDevice.State?.Trim(),
                Hctl = blockDevice.Hctl?.Trim(),
                MajMin = blockDevice.MajMin?.Trim(),
                Hotplug = blockDevice.Hotplug,
                Model = blockDevice.Model?.Trim(),
                Serial = blockDevice.Serial?.Trim(),
                Vendor = blockDevice.Vendor?.Trim(),
                Rev = blockDevice.Rev?.Trim()
            };
        }
    }
}
