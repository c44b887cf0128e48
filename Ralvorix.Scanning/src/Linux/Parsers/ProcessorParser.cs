/*
 * Turns the text output of processor inventory commands into processor records by splitting it
 * into lines and reading labelled values through the FindValue string extension. Each public
 * method takes one command's full output and keeps no state between calls. The whole-machine
 * parsers return a list holding at most one LinuxPhysicalProcessor, and some return an empty list
 * when required values are missing or parsing fails. The two per-socket parsers split the output
 * into blocks with a caller-supplied pattern and return one LinuxProcessor for each block that
 * passes their filters. ToNullableInt and BuildModelName are shared helpers that turn text into
 * optional numbers and join name parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Exceptions;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Linux.Parsers
{
    /// <summary>
    /// Stateless, so one instance can be reused for any number of parse calls.
    /// </summary>
    public class ProcessorParser : IProcessorParser
    {
        public ProcessorParser()
        {
        }

        /// <summary>
        /// One entry for the whole machine; the core counts are totals over all sockets.
        /// </summary>
        public List<LinuxPhysicalProcessor> ParsePhysicalProcessorsFromLscpu(string commandResult)
        {
            var lines = commandResult.Split('\n');
            var processor = new LinuxPhysicalProcessor
            {
                Architecture = lines.FindValue("Architecture"),
                OpModes = lines.FindValue(@"CPU op-mode\(s\)"),
                AddressSizes = lines.FindValue("Address sizes"),
                ByteOrder = lines.FindValue("Byte Order"),
                Manufacturer = lines.FindValue("Vendor ID"),
                ModelName = lines.FindValue("Model name").RemoveJunk(),
                Family = lines.FindValue("CPU family"),
                ModelType = lines.FindValue("Model"),
                Stepping = ToNullableInt(lines.FindValue("Stepping")),
                ThreadsPerPhysicalCore = ToNullableInt(lines.FindValue(@"Thread\(s\) per core")),
                Sockets = ToNullableInt(lines.FindValue(@"Socket\(s\)")),
                NumberOfLogicalCores = ToNullableInt(lines.FindValue(@"CPU\(s\)")),
                CurrentClockSpeed = lines.FindValue("CPU MHz"),
                MinimumClockSpeed = lines.FindValue("CPU min MHz"),
                MaximumClockSpeed = lines.FindValue("CPU max MHz"),
                BogoMips = lines.FindValue("BogoMIPS"),
                L1dCacheSize = lines.FindValue("L1d cache"),
                L1iCacheSize = lines.FindValue("L1i cache"),
                L2CacheSize = lines.FindValue("L2 cache"),
                L3CacheSize = lines.FindValue("L3 cache"),
                Virtualization = lines.FindValue("Virtualization"),
                HypervisorVendor = lines.FindValue("Hypervisor vendor")
            };
            // Per-socket cores times sockets, with a missing socket count treated as 1: 8 cores
            // per socket on 2 sockets gives 16. If the per-socket line is missing or not numeric,
            // the lifted int? multiplication makes the total null instead of throwing.
            processor.NumberOfPhysicalCores = ToNullableInt(lines.FindValue(@"Core\(s\) per socket")) * (processor.Sockets ?? 1);
            return new List<LinuxPhysicalProcessor> { processor };
        }

        /// <summary>
        /// One entry for the whole machine: sockets are the distinct physical ids, logical cores
        /// the processor blocks.
        /// </summary>
        public List<LinuxPhysicalProcessor> ParsePhysicalProcessorsFromCatProcCpuinfo(string commandResult)
        {
            var lines = commandResult.Split('\n');
            // Counts the lines that start with "processor" followed by optional whitespace and a
            // colon, ignoring case; each of them begins one logical CPU block.
            var logicalCores = lines.Count(l => Regex.IsMatch(l, @"^processor\s*:", RegexOptions.IgnoreCase));
            // Distinct works on the whole line text, so the repeated "physical id : 0" lines of
            // one socket collapse into one: 8 blocks spread over ids 0 and 1 give 2. Lines for the
            // same id that differ only in whitespace would count separately.
            var physicalIds = lines.Where(l => Regex.IsMatch(l, @"^physical id\s*:", RegexOptions.IgnoreCase)).Distinct().Count();
            // Output with no physical id lines is taken as a single socket.
            var sockets = physicalIds > 0 ? physicalIds : 1;
            // Only one value of cores and siblings is read for the whole output, so they stand for
            // every socket.
            var coresPerSocket = ToNullableInt(lines.FindValue("cpu cores"));
            var siblings = ToNullableInt(lines.FindValue("siblings"));
            return new List<LinuxPhysicalProcessor>
            {
                new LinuxPhysicalProcessor
                {
                    ModelName = lines.FindValue("model name").RemoveJunk(),
                    Manufacturer = lines.FindValue("vendor_id"),
                    Family = lines.FindValue("cpu family"),
                    ModelType = lines.FindValue("model"),
                    Stepping = ToNullableInt(lines.FindValue("stepping")),
                    CurrentClockSpeed = lines.FindValue("cpu MHz"),
                    BogoMips = lines.FindValue("bogomips"),
                    AddressSizes = lines.FindValue("address sizes"),
                    Sockets = sockets,
                    NumberOfPhysicalCores = coresPerSocket * sockets,
                    ThreadsPerPhysicalCore = coresPerSocket > 0 ? siblings / coresPerSocket : null,
                    NumberOfLogicalCores = logicalCores > 0 ? logicalCores : (int?)null
                }
            };
        }

        /// <summary>
        /// Returns null for null, empty or non-numeric text; int.TryParse with its default style
        /// also accepts surrounding whitespace, so " 4" gives 4.
        /// </summary>
        private static int? ToNullableInt(string value)
        {
            return int.TryParse(value, out var number) ? number : (int?)null;
        }

        public List<LinuxPhysicalProcessor> ParsePhysicalProcessorFromSystctlHwNcpuHwModel(
            string commandResult)
        {
            Logger.LogSection(LogSection.Scanner, LogLevel.NotSet, Logger.BuildLogText(),
                LoggingType.ExtendedLogging);
            var _localReturnValue = new List<LinuxPhysicalProcessor>();
            var _resultLines = commandResult.Split('\n');
            var lpp = new LinuxPhysicalProcessor();
            // Tries the default separator first, then the same key with '=' as the separator.
            var sockets = _resultLines.FindValue(bb.b(-998872881));
            if (string.IsNullOrWhiteSpace(sockets))
            {
                sockets = _resultLines.FindValue(bb.b(-998872881), '=');
            }

            int socketsInt;
            // Sockets is set only when the text parses as an integer; otherwise it keeps the
            // object's default.
            if (int.TryParse(sockets, out socketsInt))
            {
                lpp.Sockets = socketsInt;
            }

            lpp.ModelName = _resultLines.FindValue(bb.b(-998872878)).RemoveJunk();
            // Same two-step lookup as for sockets: the '=' form is used only when the first lookup
            // gives blank text.
            if (string.IsNullOrWhiteSpace(lpp.ModelName))
            {
                lpp.ModelName = _resultLines.FindValue(bb.b(-998872878), '=').RemoveJunk();
            }
            _localReturnValue.Add(lpp);
            return _localReturnValue;
        }

        public List<LinuxPhysicalProcessor> ParsePhysicalProcessorFromPrtconf(string commandResult)
        {
            Logger.LogSection(LogSection.Scanner, LogLevel.NotSet, Logger.BuildLogText(),
                LoggingType.ExtendedLogging);
            var _localReturnValue = new List<LinuxPhysicalProcessor>();
            var _resultLines = commandResult.Split('\n');
            var lpp = new LinuxPhysicalProcessor();
            int _processors;
            // The socket count comes from one key; type and model from two others are combined
            // into the model name.
            if (int.TryParse(_resultLines.FindValue(bb.b(-998872914)), out _processors))
            {
                lpp.Sockets = _processors;
            }

            var _type = _resultLines.FindValue(bb.b(-998873581));
            var _model = _resultLines.FindValue(bb.b(-998873611));
            // Without a type the model value is ignored, and ModelName keeps its default.
            if (!string.IsNullOrWhiteSpace(_type))
            {
                lpp.ModelName = BuildModelName(_type, _model);
            }

            _localReturnValue.Add(lpp);
            return _localReturnValue;
        }

        /// <summary>
        /// Joins as "type, model" when a model is present, otherwise uses the type alone, then
        /// cleans the result with RemoveJunk.
        /// </summary>
        private static string BuildModelName(string type, string model)
        {
            return (string.IsNullOrWhiteSpace(model) ? type : $"{type}, {model}").RemoveJunk();
        }

        public List<LinuxPhysicalProcessor> ParseAixPhysicalProcessorFromPrtconf(string commandResult)
        {
            Logger.LogSection(LogSection.Scanner, LogLevel.NotSet, Logger.BuildLogText(),
                LoggingType.ExtendedLogging);
            var _resultLines = commandResult.Split('\n');
            var modelName = _resultLines.FindValue(bb.b(-998873581));
            // Without a model name or a positive CPU count there is nothing to report, so an empty
            // list is returned instead of a partial entry.
            if (string.IsNullOrWhiteSpace(modelName))
            {
                return new List<LinuxPhysicalProcessor>();
            }
            int cpuCount;
            if (!int.TryParse(_resultLines.FindValue(bb.b(-998872914)), out cpuCount) || cpuCount <= 0)
            {
                return new List<LinuxPhysicalProcessor>();
            }
            var procSpeed = _resultLines.FindValue(bb.b(-998873611));
            // Keeps only the first space-separated token of the speed text, e.g. "1900 MHz" gives
            // "1900"; the full text is still appended to the model name below.
            var procSpeedNr = procSpeed.Split(' ')[0];
            int _cpuspeed;
            return new List<LinuxPhysicalProcessor>
            {
                new LinuxPhysicalProcessor
                {
                    ModelName = BuildModelName(modelName, procSpeed),
                    Manufacturer = bb.b(-998864335),
                    CurrentClockSpeed = int.TryParse(procSpeedNr, out _cpuspeed) ? procSpeedNr : null,
                    Sockets = 1,
                    NumberOfPhysicalCores = cpuCount
                }
            };
        }

        public int? ParseAixSmtThreadsFromLsattr(string commandResult)
        {
            Logger.LogSection(LogSection.Scanner, LogLevel.NotSet, Logger.BuildLogText(),
                LoggingType.ExtendedLogging);
            // Builds a name-to-value map from lines that split on single spaces into exactly two
            // fields; lines with more or fewer fields are dropped. A trailing colon is trimmed
            // from the name, and when a name repeats, its last value wins.
            var options = commandResult.Split('\n').Select(line => line.Split(' ')).Where(fields => fields.Length == 2)
                .Select(fields => new[] { fields[0].TrimEnd(':'), fields[1] }).GroupBy(fields => fields[0])
                .ToDictionary(group => group.Key, group => group.Last()[1]);

            string _enabled;
            // This check runs first, so when that option has the expected value the result is 1
            // whatever the thread-count option says.
            if (options.TryGetValue(bb.b(-998874020), out _enabled) && _enabled == bb.b(-998873538))
            {
                return 1;
            }

            string _smtThreads;
            int _smtThreadCount;
            // Otherwise the second option is used if it is a positive integer; a missing,
            // non-numeric or non-positive value gives null.
            if (options.TryGetValue(bb.b(-998874030), out _smtThreads) && int.TryParse(_smtThreads, out _smtThreadCount)
                && _smtThreadCount > 0)
            {
                return _smtThreadCount;
            }

            return null;
        }

        public string ParsePhysicalProcessorModelNameFromPsrinfoPv(string commandResult)
        {
            Logger.LogSection(LogSection.Scanner, LogLevel.NotSet, Logger.BuildLogText(),
                LoggingType.ExtendedLogging);
            // Exactly one character is removed here, whatever the length of the suffix tested.
            if (commandResult.EndsWith(bb.b(-998872808)))
            {
                commandResult = commandResult.Substring(0, commandResult.Length - 1);
            }

            string _clockSpeed;
            var _lines = commandResult.Split('\n');
            var _lineIndex = 0;
            _clockSpeed = string.Empty;
            var _returnString = string.Empty;
            foreach (var l in _lines)
            {
                // The clock speed is taken from any line that contains the marker, and a later
                // match replaces an earlier one.
                var _idx = l.IndexOf(bb.b(-998874098), StringComparison.Ordinal);
                try
                {
                    if (_idx >= 0)
                    {
                        // Skips 6 characters from the marker start and drops the last character of
                        // the line: with the marker at 10 in a 30-character line, it takes 13
                        // characters from index 16 through 28. A line too short for this throws,
                        // and the catch below logs the error before moving on to the next line.
                        _clockSpeed = l.Substring(_idx + 6, l.Length - _idx - 7);
                        _clockSpeed = _clockSpeed.RemoveJunk();
                    }

                    // Only the last line becomes the result; earlier lines only supply the clock
                    // speed.
                    if (_lineIndex == _lines.Length - 1)
                    {
                        // The speed is appended after the separator only when the last line has no
                        // '@' and a speed was found; otherwise the line is returned unchanged.
                        _returnString = !l.Contains('@') && !string.IsNullOrEmpty(_clockSpeed)
                            ? l + bb.b(-998873999) + _clockSpeed
                            : l;
                    }

                    _lineIndex++;
                }
                catch (Exception exception)
                {
                    Logger.LogSection(LogSection.Scanner, LogLevel.Error,
                        bb.b(-998874761) + exception.GetInnermostExceptionMessage(), LoggingType.ExtendedLogging);
                }
            }

            return _returnString;
        }

        public List<LinuxPhysicalProcessor> ParsePhysicalProcessorFromUsrContribBinMachinfo(
            string commandResult)
        {
            Logger.LogSection(LogSection.Scanner, LogLevel.NotSet, Logger.BuildLogText(),
                LoggingType.ExtendedLogging);
            var _localReturnValue = new List<LinuxPhysicalProcessor>();
            // The split pattern has a 200 ms timeout, so a slow match throws instead of hanging.
            var _resultLines = Regex.Split(commandResult, bb.b(-998863738), RegexOptions.None,
                TimeSpan.FromMilliseconds(200));
            var _lpp = new LinuxPhysicalProcessor();
            try
            {
                var processor = _resultLines.FindValue(bb.b(-998872950)).Trim();
                // If the first split gives no value for the first key, the output is split again
                // on newlines and a second key is tried.
                if (string.IsNullOrEmpty(processor))
                {
                    _resultLines = commandResult.Split('\n');
                    // sometimes the cpu info is placed on a different line
                    processor = _resultLines.FindValue(bb.b(-998872980)).Trim();
                }

                var split = processor.Split(' ', '\t');
                if (split.Length != 0)
                {
                    int procCount;

                    // A line such as "2 Intel(R) Xeon(R) E5" gives 2 sockets and the text after
                    // the number as the model name. If the first token is not a number, an entry
                    // with default values is still added.
                    if (int.TryParse(split[0], out procCount))
                    {
                        _lpp.Sockets = procCount;
                        _lpp.ModelName = processor.Substring(split[0].Length).Trim();
                    }
                }

                _localReturnValue.Add(_lpp);
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.Scanner, LogLevel.Error,
                    bb.b(-998864208) + exception.GetInnermostExceptionMessage(), LoggingType.ExtendedLogging);
                // Any exception discards the partly filled entry and returns an empty list.
                _localReturnValue = new List<LinuxPhysicalProcessor>();
            }

            return _localReturnValue;
        }

        public List<LinuxProcessor> ParseProcessorsFromDmidecode(string commandResult, string splitPattern)
        {
            Logger.LogSection(LogSection.Scanner, LogLevel.NotSet, Logger.BuildLogText(),
                LoggingType.ExtendedLogging);
            // The caller's pattern cuts the output into blocks, one per record, and each block is
            // parsed on its own.
            var _handles = Regex.Split(commandResult, splitPattern, RegexOptions.None, TimeSpan.FromMilliseconds(200));
            var processors = new List<LinuxProcessor>();
            foreach (var handle in _handles)
            {
                var propertyLines = handle.Split('\n');
                var proc = new LinuxProcessor
                {
                    Type = propertyLines.FindValue(bb.b(-998873386)),
                    Socket = propertyLines.FindValue(bb.b(-998870646)),
                    Voltage = propertyLines.FindValue(bb.b(-998868607)),
                    Status = propertyLines.FindValue(bb.b(-998871304)),
                    Family = propertyLines.FindValue(bb.b(-998868587)),
                    ExternalClock = propertyLines.FindValue(bb.b(-998873813)),
                    CurrentSpeed = propertyLines.FindValue(bb.b(-998870847)),
                    SerialNumber = propertyLines.FindValue(bb.b(-998863925)),
                    Manufacturer = propertyLines.FindValue(bb.b(-998864346)),
                    ID = propertyLines.FindValue(bb.b(-998871395)),
                    Version = propertyLines.FindValue(bb.b(-998864404))
                };
                var maxSpeed = propertyLines.FindValue(bb.b(-998868548));
                // A max speed that contains the given text is replaced by a fixed value; any other
                // value is kept as read.
                proc.MaxSpeed = maxSpeed.Contains(bb.b(-998868568)) ? bb.b(-998870132) : maxSpeed;

                // The ID is reduced to its distinct characters in order of first appearance and
                // trimmed, e.g. "00 00 00 00" becomes "0". The entry is kept only when the result
                // differs from the given value, so IDs built from one repeated character can be
                // filtered out.
                var distinctSerialnr = new string(proc.ID.ToCharArray().Distinct().ToArray()).Trim();
                if (distinctSerialnr != bb.b(-998873431))
                {
                    processors.Add(proc);
                }
            }

            // After all blocks are read, entries whose status and current speed both equal the
            // given values are removed.
            processors.RemoveAll(p => p.Status == bb.b(-998871000) && p.CurrentSpeed == bb.b(-998873083));
            return processors;
        }

        /// <summary>
        /// Works like the dmidecode parser, but reads socket, voltage, status, external clock and
        /// max speed under different keys and filters on a different status value.
        /// </summary>
        public List<LinuxProcessor> ParseProcessorsFromSmbios(string commandResult, string splitPattern)
        {
            Logger.LogSection(LogSection.Scanner, LogLevel.NotSet, Logger.BuildLogText(),
                LoggingType.ExtendedLogging);
            var _handles = Regex.Split(commandResult, splitPattern, RegexOptions.None, TimeSpan.FromMilliseconds(200));
            var processors = new List<LinuxProcessor>();
            foreach (var handle in _handles)
            {
                var propertyLines = handle.Split('\n');
                var proc = new LinuxProcessor
                {
                    Type = propertyLines.FindValue(bb.b(-998873386)),
                    Socket = propertyLines.FindValue(bb.b(-998868858)),
                    Voltage = propertyLines.FindValue(bb.b(-998871020)),
                    Status = propertyLines.FindValue(bb.b(-998864294)),
                    Family = propertyLines.FindValue(bb.b(-998868587)),
                    ExternalClock = propertyLines.FindValue(bb.b(-998871147)),
                    CurrentSpeed = propertyLines.FindValue(bb.b(-998870847)),
                    SerialNumber = propertyLines.FindValue(bb.b(-998863925)),
                    Manufacturer = propertyLines.FindValue(bb.b(-998864346)),
                    ID = propertyLines.FindValue(bb.b(-998871395)),
                    Version = propertyLines.FindValue(bb.b(-998864404))
                };
                var maxSpeed = propertyLines.FindValue(bb.b(-998864161));
                proc.MaxSpeed = maxSpeed.Contains(bb.b(-998868568)) ? bb.b(-998870132) : maxSpeed;

                var distinctSerialnr = new string(proc.ID.ToCharArray().Distinct().ToArray()).Trim();
                if (distinctSerialnr != bb.b(-998873431))
                {
                    processors.Add(proc);
                }
            }

            processors.RemoveAll(p => p.Status == bb.b(-998864571) && p.CurrentSpeed == bb.b(-998873083));
            return processors;
        }
    }
}
