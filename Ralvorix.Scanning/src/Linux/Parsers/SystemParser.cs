/*
 * Turns the raw text of system inventory commands into values such as an OS release string, model,
 * serial number, total memory, firmware version, an SMBIOS system record or an uptime in a number.
 * Each public method handles one command's output and shares no state with the others. Most split
 * the text on newlines and look up a keyed value with StringHelpers.FindValue, then try another
 * key or separator when the first finds nothing. The OS release parsers work in layers: a product
 * name, then a version number from the same output, and last the text that
 * ParseVersionFromCatEtcVersion returned, which the caller passes in. Parse failures usually end
 * in null, an empty string or 0, some after an error is logged.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Parsers.Common;
using Ralvorix.Service.Domain.Linux.Dto;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Converters;
using Ralvorix.Service.Utilities.Exceptions;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Linux.Parsers
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of calls, and any call order gives the
    /// same results.
    /// </summary>
    public class SystemParser : ISystemParser
    {
        public SystemParser()
        {
        }

        public string TrimTrailingNewline(string commandResult)
        {
            return ParsersHelper.TrimTrailingNewline(commandResult);
        }
        
        /// <summary>
        /// Accepts the text only if it matches "version …(…)…gcc version" within a 200 ms regex
        /// timeout. A timeout throws RegexMatchTimeoutException, and this method does not catch it.
        /// </summary>
        public string ParseVersionFromCatEtcVersion(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseVersionFromCatEtcVersion");

            if (!Regex.IsMatch(commandResult, @"version .+ \(.+\).+gcc version", RegexOptions.None, TimeSpan.FromMilliseconds(200)))
            {
                return null;
            }
            
            // The whole trimmed text is returned, not only the version token. The release parsers
            // later append it when they find no version of their own.
            return commandResult.Trim();
        }

        /// <summary>
        /// Builds the product name from the first source that is not blank: PRETTY_NAME, then
        /// NAME=, then the first line without '=' that contains "oracle linux", then one that
        /// contains "red hat enterprise" (case-insensitive). A version is then added in two
        /// fallback steps.
        /// </summary>
        public string ParseOsReleaseFromCatEtcRelease(string commandResult, string versionFromCatEtcVersion)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseOsReleaseFromCatEtcRelease");

            string[] commandResultParts = commandResult.Split(new[] { "\n" }, StringSplitOptions.None);

            string releaseProduct = StringHelpers.FindValue(commandResultParts, "PRETTY_NAME", '=').Trim('"');

            if (string.IsNullOrWhiteSpace(releaseProduct))
            {
                releaseProduct = StringHelpers.FindValue(commandResultParts, "NAME=", '=').Trim('"');
            }

            if (string.IsNullOrWhiteSpace(releaseProduct))
            {
                // A line without '=' is taken as the free-text banner of a release file, not a
                // key=value entry.
                releaseProduct = commandResultParts.FirstOrDefault(x => x.ToLower().Contains("oracle linux") && !x.Contains("="));
            }

            if (string.IsNullOrWhiteSpace(releaseProduct))
            {
                releaseProduct = commandResultParts.FirstOrDefault(x => x.ToLower().Contains("red hat enterprise") && !x.Contains("="));
            }

            // Adds VERSION_ID or VERSION only when the name holds no digit at all.
            releaseProduct = FallBackUpdateVersionFromCatReleaseInReleaseProduct(releaseProduct, commandResultParts);

            // Adds the /etc/version text only when no whitespace-separated token is made up only
            // of digits and dots. "SLES15" passes the step above but still gets this suffix.
            releaseProduct = FallBackUpdateVersionFromCatVersionInReleaseProduct(releaseProduct, versionFromCatEtcVersion);
            return releaseProduct;
        }

        /// <summary>
        /// Example: "Debian GNU/Linux" with VERSION_ID="12" becomes "Debian GNU/Linux 12". A name
        /// that already has a digit, or is blank, is returned unchanged.
        /// </summary>
        private static string FallBackUpdateVersionFromCatReleaseInReleaseProduct(string osRelease, string[] commandResultParts)
        {
            if (OsReleaseHasVersionOrIsEmpty(osRelease))
            {
                return osRelease;
            }

            string releaseInteger = StringHelpers.FindValue(commandResultParts, "VERSION_ID", '=').Trim('"');

            if (string.IsNullOrWhiteSpace(releaseInteger))
            {
                releaseInteger = StringHelpers.FindValue(commandResultParts, "VERSION=", '=').Trim('"');
            }

            // Trim removes the added space when no version key exists, so the name stays as it
            // was.
            return (osRelease + " " + releaseInteger).Trim();
        }

        private static bool OsReleaseHasVersionOrIsEmpty(string osRelease)
        {
            // Even one digit counts, so "CentOS Linux 7 (Core)" is treated as already holding a
            // version.
            return string.IsNullOrWhiteSpace(osRelease) || osRelease.Any(char.IsDigit);
        }

        /// <summary>
        /// The second fallback for both release parsers. If versionFromCatEtcVersion is null or
        /// empty, osRelease is returned unchanged.
        /// </summary>
        private static string FallBackUpdateVersionFromCatVersionInReleaseProduct(string osRelease, string versionFromCatEtcVersion)
        {
            if (OsReleaseHasAlreadyACorrectVersion(osRelease))
            {
                return osRelease;
            }

            if (!string.IsNullOrEmpty(versionFromCatEtcVersion))
            {
                return osRelease + " " + versionFromCatEtcVersion;
            }

            return osRelease;
        }

        /// <summary>
        /// Stricter than OsReleaseHasVersionOrIsEmpty: it needs a token of only digits and dots,
        /// not just any digit.
        /// </summary>
        public static bool OsReleaseHasAlreadyACorrectVersion(string osRelease)
        {
            string version = ParseVersionFromOsRelease(osRelease);
            
            return !string.IsNullOrWhiteSpace(version);
        }

        /// <summary>
        /// Splits on whitespace, keeps tokens of only digits and dots, and returns the longest one.
        /// "CentOS 7 7.9.2009" gives "7.9.2009", and "Ubuntu 22.04.3 LTS" gives "22.04.3". Null
        /// input, or no such token, gives null.
        /// </summary>
        public static string ParseVersionFromOsRelease(string osRelease)
        {
            if (osRelease == null)
            {
                return null;
            }
            
            string result = osRelease.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim())
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Where(IsOnlyAVersionString)
                .OrderByDescending(x => x.Length)
                .FirstOrDefault();

            return result;
        }

        /// <summary>
        /// Every dot-separated piece must be made up only of digits. "7.9" passes and "7.9-1"
        /// fails.
        /// </summary>
        private static bool IsOnlyAVersionString(string inputString)
        {
            return inputString.Split(new[] { '.' }).All(x => x.All(char.IsDigit));
        }

        /// <summary>
        /// Uses the "Operating System:" value from hostnamectl, then the same two-step version
        /// fallback as the release-file parser, with a kernel-style step in place of VERSION_ID.
        /// </summary>
        public string ParseOsReleaseFromHostnamectl(string commandResult, string versionFromCatEtcVersion)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseOsReleaseFromHostnamectl");

            string[] commandResultParts = commandResult.Split(new[] { "\n" }, StringSplitOptions.None);

            string operatingSystem = StringHelpers.FindValue(commandResultParts, "Operating System:", ':').Trim();

            operatingSystem = FallBackUpdateVersionFromHostnamectlInReleaseProduct(operatingSystem, commandResultParts);
            operatingSystem = FallBackUpdateVersionFromCatVersionInReleaseProduct(operatingSystem, versionFromCatEtcVersion);

            return operatingSystem;
        }

        /// <summary>
        /// Runs only when the name has no digit and is not blank. It reads the same key again,
        /// trimmed of quotes this time, and appends the piece that ExtractReleaseFromKernel takes
        /// from it.
        /// </summary>
        private static string FallBackUpdateVersionFromHostnamectlInReleaseProduct(string osRelease, string[] commandResultParts)
        {
            if (OsReleaseHasVersionOrIsEmpty(osRelease))
            {
                return osRelease;
            }

            string release = StringHelpers.FindValue(commandResultParts, "Operating System:", ':').Trim('"');

            if (string.IsNullOrWhiteSpace(release))
            {
                return osRelease;
            }

            string releaseNumber = ExtractReleaseFromKernel(release);
            
            return (osRelease + " " + releaseNumber).Trim();
        }

        /// <summary>
        /// Splits on colons and needs at least six fields, then returns the fifth. For
        /// "a:b:c:d:7:f" it returns "7". Five fields or fewer give an empty string, and Trim in the
        /// caller then removes the extra space.
        /// </summary>
        private static string ExtractReleaseFromKernel(string release)
        {
            string[] releaseParts = release.Split(new[] { ':' });
            if (releaseParts.Length == 0 || releaseParts.Length <= 5)
            {
                return string.Empty;
            }

            return releaseParts[4];
        }

        public string ParseOsReleaseFromOslevelR(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseOsReleaseFromOslevelR");

            // Prefixes "AIX " to the output exactly as given. Nothing is trimmed, so a trailing
            // newline stays.
            return "AIX " + commandResult;
        }
        
        public string ParseModelFromPrtconf(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseModelFromPrtconf");

            return StringHelpers.FindValue(commandResult.Split(new[] { '\n' }), "System Model", ':');
        }

        public string ParseModelFromPrtdiagV(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseModelFromPrtdiagV");

            string[] commandResultParts = commandResult.Split(new[] { '\n' });

            return StringHelpers.FindValue(commandResultParts, "System Configuration", ':').Trim();
        }

        public string ParseModelFromUsrContribBinMachInfo(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseModelFromUsrContribBinMachInfo");

            string[] commandResultParts = commandResult.Split(new[] { '\n' });

            // The value is trimmed of spaces and then of quotes, so model: "rp3440" and model =
            // 'rp3440' both give rp3440. A ':' lookup that finds nothing falls back to '='.
            string model = StringHelpers.FindValue(commandResultParts, "model", ':').Trim().Trim('"', '\'');
            
            if (string.IsNullOrEmpty(model))
            {
                model = StringHelpers.FindValue(commandResultParts, "model", '=').Trim().Trim('"', '\'');
            }

            return model;

        }

        public string ParseSerialFromPrtconf(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseSerialFromPrtconf");

            return StringHelpers.FindValue(commandResult.Split(new[] { '\n' }), "Machine Serial Number", ':');
        }

        public string ParseSerialFromUsrSbinEeprom(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseSerialFromUsrSbinEeprom");

            // Strips "Password:" and "root" from the text and cleans it up before searching, so a
            // password prompt echoed into the output does not spoil the offset count.
            string command = StringHelpers.RemoveJunk(commandResult.Replace("Password:", string.Empty).Replace("root", string.Empty));
            int llLen = 19;
            try
            {
                int index = command.IndexOf("eeprom", StringComparison.Ordinal);

                // Only a match past the first character is used. A text where "eeprom" is missing
                // or sits at position 0 returns null.
                if (!string.IsNullOrEmpty(command) && index > 0)
                {
                    // The value is taken from 19 characters past the start of "eeprom" to the end
                    // of the text. If the text ends before that offset, Substring throws, and the
                    // catch logs the error and returns null.
                    index += llLen;
                    string result = command.Substring(index, command.Length - index);

                    if (!string.IsNullOrEmpty(result))
                    {
                        return StringHelpers.RemoveJunk(result);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxSystem, LogLevel.Error, "Couldn't parse eeprom with exception: " + ex.GetInnermostExceptionMessage());
            }

            return null;
        }

        public string ParseSerialFromUsrContribBinMachinfo(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseSerialFromUsrContribBinMachinfo");

            string[] commandResultParts = commandResult.Split(new[] { '\n' });


            // The ':' form is tried first, then "Serialnumber=", and each result is trimmed.
            string serialnumber = StringHelpers.FindValue(commandResultParts, "Serialnumber", ':').Trim();

            if (string.IsNullOrEmpty(serialnumber))
            {
                serialnumber = StringHelpers.FindValue(commandResultParts, "Serialnumber", '=').Trim();
            }

            return serialnumber;
        }
        
        public string ParseSerialFromLshal(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseSerialFromLshal");

            try
            {
                // When the tag is missing, IndexOf gives -1 and the start lands just below the tag
                // length. The length test below therefore means the tag was found.
                int llStart = commandResult.IndexOf("oeem.1.tag", StringComparison.InvariantCultureIgnoreCase) + "oeem.1.tag".Length;
                int llStop = commandResult.IndexOf("</int>", StringComparison.InvariantCultureIgnoreCase);

                if ((llStart >= "oeem.1.tag".Length) && (llStop > llStart))
                {
                    // The serial is the text between the end of the tag and the first "</int>" in
                    // the whole output, trimmed. If "</int>" comes before the tag, null is
                    // returned.
                    return commandResult.Substring(llStart, llStop - llStart).Trim();
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxSystem, LogLevel.Error, "Couldn't parse lshal with exception: " + ex.GetInnermostExceptionMessage());
            }

            return null;
        }


        public string ParseTotalMemoryFromCatProcMeminfo(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseTotalMemoryFromCatProcMeminfo");

            // Returns the MemTotal value as it appears, with no unit change.
            return StringHelpers.FindValue(commandResult.Split(new[] { '\n' }).ToList(), "MemTotal", ':');
        }

        public string ParseTotalMemoryFromSystctlHwPhysmem(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseTotalMemoryFromSystctlHwPhysmem");

            string[] commandResultParts = commandResult.Split(new[] { '\n' });

            // Reads "physmem" in ':' form first, then '=' form.
            string totalMemory = StringHelpers.FindValue(commandResultParts, "physmem", ':');

            if (string.IsNullOrWhiteSpace(totalMemory))
            {
                totalMemory = StringHelpers.FindValue(commandResultParts, "physmem", '=');
            }

            // A plain byte count becomes kilobytes by integer division, so 8589934592 becomes
            // "8388608 kB". A value that does not parse as a long is returned as found.
            if (long.TryParse(totalMemory, out long memory))
            {
                 totalMemory = (memory / 1024) + " kB";
            }

            return totalMemory;
        }

        public string ParseTotalMemoryFromPrtconf(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseTotalMemoryFromPrtconf");

            return StringHelpers.FindValue(commandResult.Split(new[] { '\n' }), "Good Memory Size", ':');
        }

        public string ParseTotalMemoryFromXlInfo(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseTotalMemoryFromXlInfo");

            string totalMemory = StringHelpers.FindValue(commandResult.Split(new[] { '\n' }).ToList(), "total_memory", ':');

            if (!string.IsNullOrWhiteSpace(totalMemory))
            {
                // xl info reports memory in megabytes, so " MB" is appended, but only to a value
                // that is not blank.
                totalMemory += " MB";
            }

            return totalMemory;
        }

        public string ParseTotalMemoryFromUsrContribBinMachinfo(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseTotalMemoryFromUsrContribBinMachinfo");

            string[] commandResultParts = commandResult.Split(new[] { '\n' });

            // The value is looked up in ':' form, then in '=' form, and trimmed.
            string memorySize = StringHelpers.FindValue(commandResultParts, "memory_size", ':').Trim();

            if (string.IsNullOrEmpty(memorySize))
            {
                memorySize = StringHelpers.FindValue(commandResultParts, "memory_size", '=').Trim();
            }

            // Anything from the first '(' on is dropped, so "16384 Mb (16 GB)" becomes "16384 Mb".
            // A '(' at position 0 leaves the value whole.
            int endIndex = memorySize.IndexOf('(');

            if (endIndex > 0)
            {
                memorySize = memorySize.Remove(endIndex).Trim();
            }

            return memorySize;
        }

        public string ParseFirmwareFromPrtconf(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseFirmwareFromPrtconf");

            return StringHelpers.FindValue(commandResult.Split(new[] { '\n' }), "Firmware Version", ':');
        }

        /// <summary>
        /// Reads an XML document. It returns an empty string when host_stats or the value is
        /// missing, and null when loading or parsing throws.
        /// </summary>
        public string ParseTotalMemoryFromHostRrd(string response)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseTotalMemoryFromHostRrd");

            try
            {
                string totalMemory = string.Empty;
                // A null XmlResolver keeps the document from resolving external resources while it
                // loads.
                var document = new XmlDocument { XmlResolver = null };
                document.LoadXml(response);
                bool nextValueIsTotalMemory = false;
                bool foundValue = false;
                // Only the root element's direct children are searched for host_stats.
                var node = GetNode(document.DocumentElement?.ChildNodes, "host_stats");

                if (node == null)
                {
                    return totalMemory;
                }

                // Scans host_stats in order. A child whose whole text is "memory_total" arms the
                // flag, and the first later child named "p" supplies the value. Children before
                // the marker are never taken as the value.
                foreach (var xmlNode in node.ChildNodes)
                {
                    var childNode = xmlNode as XmlNode;
                    if (!nextValueIsTotalMemory)
                    {
                        if (childNode?.InnerText == "memory_total")
                        {
                            nextValueIsTotalMemory = true;
                        }
                    }
                    else if (childNode?.Name == "p")
                    {
                        totalMemory = childNode.InnerText;
                        foundValue = true;
                    }

                    if (foundValue)
                    {
                        break;
                    }
                }

                if (string.IsNullOrEmpty(totalMemory))
                {
                    return totalMemory;
                }

                // The value is divided by 1000 and rounded down, so "8388608512" becomes "8388608
                // kB". A value that is not a number throws into the catch below.
                totalMemory = (Math.Floor(decimal.Parse(totalMemory) / 1000)).ToString(CultureInfo.InvariantCulture) + " kB";

                return totalMemory;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxSystem, LogLevel.Error, "Couldn't retrieve total memory from xentop with exception: " + ex.GetInnermostExceptionMessage());
                return null;
            }
        }

        /// <summary>
        /// Compares node names without regard to case and returns the first match. A null list or
        /// no match gives null.
        /// </summary>
        private static XmlNode GetNode(XmlNodeList nodeList, string nodeName)
        {
            if (nodeList == null)
            {
                return null;
            }

            foreach (var childNode in nodeList)
            {
                var fromNode = childNode as XmlNode;
                if (string.Equals(fromNode?.Name, nodeName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return fromNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Each field takes the value found for its key when that value is not empty. Otherwise it
        /// keeps the value the new DTO starts with. Every lookup is run twice, once to test and
        /// once to assign.
        /// </summary>
        public SmbiosCommandsSystemDto ParseAndUpdateSystemInfoFromDmidecode(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseAndUpdateSystemInfoFromDmidecode");

            string[] commandResultParts = commandResult.Split(new[] { '\n' });

            SmbiosCommandsSystemDto smbiosCommandsSystemDto = new SmbiosCommandsSystemDto();
            smbiosCommandsSystemDto.Manufacturer = string.IsNullOrEmpty(StringHelpers.FindValue(commandResultParts, "Manufacturer:", ':')) ? smbiosCommandsSystemDto.Manufacturer : StringHelpers.FindValue(commandResultParts, "Manufacturer:", ':');
            smbiosCommandsSystemDto.Serial = string.IsNullOrEmpty(StringHelpers.FindValue(commandResultParts, "Serial Number:", ':')) ? smbiosCommandsSystemDto.Serial : StringHelpers.FindValue(commandResultParts, "Serial Number:", ':');
            smbiosCommandsSystemDto.Model = string.IsNullOrEmpty(StringHelpers.FindValue(commandResultParts, "Product Name:", ':')) ? smbiosCommandsSystemDto.Model : StringHelpers.FindValue(commandResultParts, "Product Name:", ':');
            // SKU is the exception: it keeps the starting value only when the text is "not
            // specified" in any case. An empty value is assigned as is.
            smbiosCommandsSystemDto.SystemSku = StringHelpers.FindValue(commandResultParts, "SKU Number:", ':').ToLowerInvariant() == "not specified" ? smbiosCommandsSystemDto.SystemSku : StringHelpers.FindValue(commandResultParts, "SKU Number:", ':');
            smbiosCommandsSystemDto.Uuid = string.IsNullOrEmpty(StringHelpers.FindValue(commandResultParts, "UUID:", ':')) ? smbiosCommandsSystemDto.Uuid : StringHelpers.FindValue(commandResultParts, "UUID:", ':');
            smbiosCommandsSystemDto.Version = string.IsNullOrEmpty(StringHelpers.FindValue(commandResultParts, "Version:", ':')) ? smbiosCommandsSystemDto.Version : StringHelpers.FindValue(commandResultParts, "Version:", ':');
            smbiosCommandsSystemDto.WakeupTime = string.IsNullOrEmpty(StringHelpers.FindValue(commandResultParts, "Wake-up Type:", ':')) ? smbiosCommandsSystemDto.WakeupTime : StringHelpers.FindValue(commandResultParts, "Wake-up Type:", ':');

            return smbiosCommandsSystemDto;
        }

        /// <summary>
        /// Applies the same key lookups and the same keep-the-default rules as the dmidecode parser
        /// to smbios output.
        /// </summary>
        public SmbiosCommandsSystemDto ParseAndUpdateSystemInfoFromSmbios(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseAndUpdateSystemInfoFromSmbios");

            string[] commandResultParts = commandResult.Split(new[] { '\n' });

            SmbiosCommandsSystemDto smbiosCommandsSystemDto = new SmbiosCommandsSystemDto();
            smbiosCommandsSystemDto.Manufacturer = string.IsNullOrEmpty(StringHelpers.FindValue(commandResultParts, "Manufacturer:", ':')) ? smbiosCommandsSystemDto.Manufacturer : StringHelpers.FindValue(commandResultParts, "Manufacturer:", ':');
            smbiosCommandsSystemDto.Serial = string.IsNullOrEmpty(StringHelpers.FindValue(commandResultParts, "Serial Number:", ':')) ? smbiosCommandsSystemDto.Serial : StringHelpers.FindValue(commandResultParts, "Serial Number:", ':');
            smbiosCommandsSystemDto.Model = string.IsNullOrEmpty(StringHelpers.FindValue(commandResultParts, "Product Name:", ':')) ? smbiosCommandsSystemDto.Model : StringHelpers.FindValue(commandResultParts, "Product Name:", ':');
            smbiosCommandsSystemDto.SystemSku = StringHelpers.FindValue(commandResultParts, "SKU Number:", ':').ToLowerInvariant() == "not specified" ? smbiosCommandsSystemDto.SystemSku : StringHelpers.FindValue(commandResultParts, "SKU Number:", ':');
            smbiosCommandsSystemDto.Uuid = string.IsNullOrEmpty(StringHelpers.FindValue(commandResultParts, "UUID:", ':')) ? smbiosCommandsSystemDto.Uuid : StringHelpers.FindValue(commandResultParts, "UUID:", ':');
            smbiosCommandsSystemDto.Version = string.IsNullOrEmpty(StringHelpers.FindValue(commandResultParts, "Version:", ':')) ? smbiosCommandsSystemDto.Version : StringHelpers.FindValue(commandResultParts, "Version:", ':');
            smbiosCommandsSystemDto.WakeupTime = string.IsNullOrEmpty(StringHelpers.FindValue(commandResultParts, "Wake-up Type:", ':')) ? smbiosCommandsSystemDto.WakeupTime : StringHelpers.FindValue(commandResultParts, "Wake-up Type:", ':');

            return smbiosCommandsSystemDto;
        }

        /// <summary>
        /// Returns the parsed value only when the whole trimmed text is a positive integer. A
        /// fraction, a second field or a zero gives 0.
        /// </summary>
        public long ParseUptimeFromCatProcUptime(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseOsUptimeFromCatProcUptime");

            if (long.TryParse(commandResult.Trim(), out long uptime) && uptime > 0)
            {
                return uptime;
            }

            return 0;
        }

        /// <summary>
        /// Any failure, including missing markers or an exception thrown while converting, gives 0.
        /// </summary>
        public long ParseUptimeFromUptime(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxSystem, LogLevel.Detailed, "Executing ParseUptimeFromUptime");

            try
            {
                string uptimeString = commandResult;

                int positionSpace = uptimeString.IndexOf(" up", StringComparison.Ordinal);
                int positionUsers = uptimeString.IndexOf("user", StringComparison.Ordinal);

                // The text is cut from 3 characters past " up" (just past "up") to 4 characters
                // before "user", which drops the user count, so " 10:15:03 up 5 days,  3:02,  2
                // users, ..." keeps "5 days,  3:02" once trailing commas and spaces are trimmed.
                // The cut end must lie past the start, or 0 is returned.
                if ((positionSpace >= 0) && (positionUsers >= 4) &&
                    (positionUsers - 4 > positionSpace + 3))
                {
                    uptimeString = uptimeString.Remove(positionUsers - 4).TrimEnd(',', ' ');
                    uptimeString = uptimeString.Substring(positionSpace + 3).TrimStart(' ');

                    // Turning text such as "5 days,  3:02" into a number is left to
                    // UptimeConverter.ConvertUptime, and any exception it throws is caught below.
                    return UptimeConverter.ConvertUptime(uptimeString);
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxSystem, LogLevel.Error, "Couldn't retrieve total memory from xentop with exception: " + ex.GetInnermostExceptionMessage());
            }

            return 0;
        }
    }
}
