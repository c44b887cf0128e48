/*
 * Turns the text output of several Linux hardware tools into lists of LinuxOpticalDrive records.
 * The HAL path hands name extraction to the injected common parser. The hwinfo, lshw and udevadm
 * paths are parsed here, building one record per output block or XML disk node, and private
 * helpers derive the bus type from each format. The udevadm path also takes findmnt output so that
 * a drive can carry the mount point of its device node. No state is kept between calls beyond the
 * injected dependency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.IScanning.Linux.Parsers.Common;
using Ralvorix.Scanning.Linux.Parsers.Common;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Linux.Parsers
{
    public class OpticalDriveParser : IOpticalDriveParser
    {
        private readonly IHalCommandParsersCommon halParsersCommon;

        public OpticalDriveParser(IHalCommandParsersCommon halParsersCommon)
        {
            // Fails at construction rather than at the first HAL call when no common parser is
            // supplied.
            this.halParsersCommon = halParsersCommon ?? throw new ArgumentNullException(nameof(halParsersCommon));
        }

        public List<string> ParseOpticalDriveNamesFromHallFindByProperty(string commandResult)
        {
            Logger.LogSection(LoggerConstants.ScanningSection, LogLevel.Debug, "Parsing optical driver names from proper (cropped) hal result. App is using .cdrom to distingush opticals.", LoggingType.None);
            // Name extraction is delegated entirely; this method only adds the debug log entry.
            return halParsersCommon.ParseDataFromHallFindByProperty(commandResult);
        }

        public string TrimTrailingNewline(string commandResult)
        {
            return ParsersHelper.TrimTrailingNewline(commandResult);
        }

        public List<LinuxOpticalDrive> ParseOpticalDrivesFromHwinfo(string commandResult)
        {
            Logger.LogSection(LoggerConstants.ScanningSection, LogLevel.Debug, "Parsing hwinfo.", LoggingType.None);
            // Each non-empty block between blank lines becomes one drive record, whether or not it
            // holds any of the labels looked up below.
            var lines = commandResult.Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var opticalDrives = new List<LinuxOpticalDrive>();
            foreach (var block in lines)
            {
                var innerLines = block.Split(new[] { '\n' }).ToList();

                // Labels are given with their leading spaces and column padding as written; quote
                // characters are stripped from the values, and the Bus line goes to ExtractBusType
                // to keep only the first word inside its parentheses.
                var opticalDrive = new LinuxOpticalDrive
                {
                    Bus = StringHelpers.FindValue(innerLines, "  Bus                  (hex):", ':').Trim('"'),
                    BusType = ExtractBusType(StringHelpers.FindValue(innerLines, "  Bus                       :", ':')),
                    Product = StringHelpers.FindValue(innerLines, "  Device               (hex):", ':').Trim('"'),
                    Vendor = StringHelpers.FindValue(innerLines, "  Vendor               (hex):", ':').Trim('"'),
                    Path = StringHelpers.FindValue(innerLines, "  Device File       (BIOS) :", ':').Trim('"')
                };
                opticalDrives.Add(opticalDrive);
            }

            return opticalDrives;
        }

        public List<LinuxOpticalDrive> ParseOpticalDrivesFromLshw(string commandResult)
        {
            Logger.LogSection(LoggerConstants.ScanningSection, LogLevel.Debug, "Parsing optical drives from lshw.", LoggingType.None);
            // The raw output goes through the shared cleanup helper before LoadXml, which throws
            // an XmlException on malformed XML.
            string cleanedCommandResult = ParsersHelper.CleanupCommandResultToProperXML(commandResult);

            // A null XmlResolver keeps LoadXml from fetching external DTDs or entities referenced
            // by the command output.
            var xmlDoc = new XmlDocument { XmlResolver = null };
            xmlDoc.LoadXml(cleanedCommandResult);
            // The XPath matches nodes with class disk at any depth, and every match becomes a
            // drive record with no further filtering.
            var nodesDisks = xmlDoc.SelectNodes("//node[@class='disk']");

            var opticalDrives = new List<LinuxOpticalDrive>();
            foreach (XmlNode node in nodesDisks)
            {
                var opticalDrive = new LinuxOpticalDrive();
                // SelectSingleNode only looks at direct children; a missing businfo leaves both
                // Bus and BusType null.
                var busInfo = node.SelectSingleNode("businfo")?.InnerText;
                opticalDrive.Bus = busInfo;
                opticalDrive.BusType = ExtractBusTypeLshw(busInfo);
                opticalDrive.Product = node.SelectSingleNode("product")?.InnerText;
                opticalDrive.Vendor = node.SelectSingleNode("vendor")?.InnerText;
                // A drive can list several logicalname children, and ExtractPath joins all of them
                // into one Path.
                var logicalNameNodes = node.SelectNodes("logicalname");
                opticalDrive.Path = ExtractPath(logicalNameNodes);
                opticalDrives.Add(opticalDrive);
            }

            return opticalDrives;
        }

        public List<LinuxOpticalDrive> ParseOpticalDrivesFromUdevadm(string udevadmResult, string findmntResult)
        {
            Logger.LogSection(LoggerConstants.ScanningSection, LogLevel.Debug, "Parsing optical drives from udevadm.", LoggingType.None);

            // Maps device node to mount path so each udevadm block can look up where its DEVNAME
            // is mounted; a later line for the same device overwrites an earlier one.
            var mountLookup = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(findmntResult))
            {
                foreach (var line in findmntResult.Split('\n'))
                {
                    var trimmed = line.Trim();
                    if (string.IsNullOrEmpty(trimmed))
                        continue;

                    // Each line is read as target then source, split at the first run of spaces;
                    // "/media/my\040disc /dev/sr0" gives key "/dev/sr0" and value "/media/my
                    // disc", while a line with one field is skipped.
                    var parts = trimmed.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 2)
                    {
                        var mountPath = parts[0].Replace("\\040", " ");
                        mountLookup[parts[1]] = mountPath;
                    }
                }
            }

            var opticalDrives = new List<LinuxOpticalDrive>();
            // Each blank-line-separated block describes one device as KEY=VALUE lines.
            var lines = udevadmResult.Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var block in lines)
            {
                var env = new Dictionary<string, string>();
                foreach (var line in block.Split('\n'))
                {
                    var trimmed = line.Trim();
                    if (string.IsNullOrEmpty(trimmed))
                        continue;

                    var eqIdx = trimmed.IndexOf('=');
                    // Splitting at the first '=' keeps any further '=' in the value; lines without
                    // '=' or starting with it are ignored, and a repeated key keeps its last
                    // value.
                    if (eqIdx > 0)
                    {
                        var key = trimmed.Substring(0, eqIdx);
                        var value = trimmed.Substring(eqIdx + 1);
                        env[key] = value;
                    }
                }

                // A block with no usable pairs yields no drive, so stray text between blocks does
                // not become an empty record.
                if (env.Count == 0)
                    continue;

                var opticalDrive = new LinuxOpticalDrive();
                // The *_FROM_DATABASE values win over ID_VENDOR and ID_MODEL when both exist; any
                // missing key leaves its field null.
                env.TryGetValue("ID_VENDOR_FROM_DATABASE", out var vendorDb);
                env.TryGetValue("ID_VENDOR", out var vendor);
                opticalDrive.Vendor = vendorDb ?? vendor;

                env.TryGetValue("ID_MODEL_FROM_DATABASE", out var modelDb);
                env.TryGetValue("ID_MODEL", out var model);
                opticalDrive.Product = modelDb ?? model;

                env.TryGetValue("ID_BUS", out var bus);
                opticalDrive.BusType = bus;

                // On this path Bus holds the ID_SERIAL value.
                env.TryGetValue("ID_SERIAL", out var serial);
                opticalDrive.Bus = serial;

                env.TryGetValue("DEVNAME", out var devname);
                opticalDrive.Path = devname;

                // Mount is set only when DEVNAME matches a findmnt source exactly; otherwise it
                // stays unset.
                if (devname != null && mountLookup.TryGetValue(devname, out var mountPath))
                {
                    opticalDrive.Mount = mountPath;
                }

                opticalDrives.Add(opticalDrive);
            }

            return opticalDrives;
        }

        /// <summary>
        /// Returns the first word inside the first pair of parentheses, e.g. "x (ata dev)" gives
        /// "ata" and "x (ide)" gives "ide"; the result is null when the value is blank, has no '('
        /// or its first ')' comes before the '('.
        /// </summary>
        private static string ExtractBusType(string busType)
        {
            if (string.IsNullOrWhiteSpace(busType))
            {
                return null;
            }

            var openParen = busType.IndexOf('(');
            var closeParen = busType.IndexOf(')');
            if (openParen < 0 || closeParen <= openParen)
            {
                return null;
            }

            var inner = busType.Substring(openParen + 1, closeParen - openParen - 1).Trim();

            var spaceIndex = inner.IndexOf(' ');
            if (spaceIndex > 0)
            {
                return inner.Substring(0, spaceIndex);
            }

            return inner;
        }

        /// <summary>
        /// Extracts the bus type from an lshw businfo string, e.g. "ide@1:1.0" -> "ide".
        /// </summary>
        private static string ExtractBusTypeLshw(string businfo)
        {
            if (string.IsNullOrWhiteSpace(businfo))
            {
                return null;
            }

            var atIndex = businfo.IndexOf('@');
            // An '@' at position 0 or no '@' at all means there is no prefix, so null is returned.
            if (atIndex <= 0)
            {
                return null;
            }

            return businfo.Substring(0, atIndex);
        }

        private static string ExtractPath(XmlNodeList nodes)
        {
            // Joins every logicalname text with commas, e.g. "/dev/cdrom" and "/dev/sr0" give
            // "/dev/cdrom,/dev/sr0"; an empty node list gives an empty string, not null.
            var pathBuilder = new System.Text.StringBuilder();
            foreach (XmlNode node in nodes)
            {
                pathBuilder.Append(node.InnerText + ",");
            }

            return pathBuilder.ToString().TrimEnd(',');
        }
    }
}
