/*
 * Gathers processor details from a target machine by running one of several OS commands: lscpu,
 * /proc/cpuinfo, sysctl, prtconf, lsattr, psrinfo, machinfo, or smbios/dmidecode. Most public
 * methods follow the same pipeline: log the attempt, get the command text, log it, and hand it to
 * the matching IProcessorParser method. Output comes either from IDataSource.RunCommand (cleaned
 * and validated here) or from a shared command helper. Failures raised while running, validating
 * or parsing are caught, logged, and turned into an empty list or null, so a caller can fall
 * through to another command. Apart from the injected collaborators, no state is kept between
 * calls.
 */
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Commands.Common;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Exceptions;
using System;
using System.Collections.Generic;

namespace Ralvorix.Scanning.Linux.Commands
{
    /// <summary>
    /// Each method receives its IDataSource per call, so the same instance can query different
    /// targets; the only fields are the five collaborators set in the constructor.
    /// </summary>
    public class ProcessorCommands : IProcessorCommands
    {
        #region Fields

        /// <summary>
        /// Serves both the smbios and the dmidecode methods; which executable it runs is taken from
        /// the caller's SmbiosCommandsInfo.
        /// </summary>
        private readonly ISmbiosCommandsCommon _smbiosCommandsCommon;
        private readonly IProcessorParser _processorParser;
        /// <summary>
        /// Provides GetPrtconfData for plain prtconf and GetUsrSbinPrtconfData for both the
        /// /usr/sbin and the AIX prtconf variants.
        /// </summary>
        private readonly IPrtconfCommandCommon _prtconfCommandCommon;
        private readonly IMachinfoCommandCommon _machinfoCommandCommon;
        /// <summary>
        /// Used only by the methods that call RunCommand directly; helper-based methods (prtconf,
        /// machinfo, smbios) pass output to the parser without calling it. If a check throws, the
        /// caller's catch blocks turn that into an empty or null result.
        /// </summary>
        private readonly IProcessorCommandsValidator _processorCommandsValidator;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// A null smbios helper, parser, prtconf helper or machinfo helper stops construction at
        /// once, so later calls never find those fields null; the validator argument is stored
        /// exactly as passed.
        /// </summary>
        public ProcessorCommands(ISmbiosCommandsCommon smbiosCommandsCommon, IProcessorParser processorParser, IPrtconfCommandCommon prtconfCommandCommon, IMachinfoCommandCommon machinfoCommandCommon, IProcessorCommandsValidator processorCommandsValidator)
        {
            _smbiosCommandsCommon = smbiosCommandsCommon ?? throw new ArgumentNullException(nameof(smbiosCommandsCommon));
            _processorParser = processorParser ?? throw new ArgumentException(nameof(processorParser));
            _prtconfCommandCommon = prtconfCommandCommon ?? throw new ArgumentNullException(nameof(prtconfCommandCommon));
            _machinfoCommandCommon = machinfoCommandCommon ?? throw new ArgumentException(nameof(machinfoCommandCommon));
            _processorCommandsValidator = processorCommandsValidator;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns an empty list both when lscpu fails and when parsing finds nothing, so a caller
        /// can tell the two apart only from the log.
        /// </summary>
        public List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithLscpu(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Details, "Get CPU information with lscpu command.");
            try
            {
                var result = dataSource.RunCommand(LinuxCommandConstants.LSCPU, false);
                // Output is overwritten in place, so the validator, the success log line and the
                // parser all work on the same cleaned text.
                result.Output = CommandHelper.CleanCommandResult(result.Output);

                // Validation runs before the success message, so "Success" is logged only for
                // output that passed the validator.
                _processorCommandsValidator.ValidateLscpuCommand(result);
                Logger.LogSection(LogSection.Linux, LogLevel.Details, "Success get CPU information with lscpu command. Command result:\n" + result.Output);

                var physicalProcessors = _processorParser.ParsePhysicalProcessorsFromLscpu(result.Output);
                return physicalProcessors;
            }
            catch (LinuxException ex)
            {
                // A LinuxException marks a command-level failure and is logged only at Details
                // level, while anything else, such as a null dataSource, is logged at Error below;
                // both yield an empty list.
                Logger.LogSection(LogSection.Linux, LogLevel.Details, ex.GetInnermostExceptionMessage());
                return new List<LinuxPhysicalProcessor>();
            }
            catch (Exception ex)
            {
                // Only the innermost exception message is logged; outer wrapper messages and the
                // stack trace are dropped.
                Logger.LogSection(LogSection.Linux, LogLevel.Error, ex.GetInnermostExceptionMessage());
                return new List<LinuxPhysicalProcessor>();
            }
        }

        /// <summary>
        /// Same run, clean, validate, parse sequence as the lscpu method, but its catch blocks
        /// prefix the logged message with the current DateTimeOffset.
        /// </summary>
        public List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithCatProcCpuinfo(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Details, "Get CPU information with cat /proc/cpuinfo command.");
            try
            {
                var result = dataSource.RunCommand(LinuxCommandConstants.CatProcCpuinfo, false);
                result.Output = CommandHelper.CleanCommandResult(result.Output);

                _processorCommandsValidator.ValidateCatProcCpuinfoCommand(result);
                Logger.LogSection(LogSection.Linux, LogLevel.Details, "Success get CPU information with cat /proc/cpuinfo command. Command result:\n" + result.Output);

                var physicalProcessors = _processorParser.ParsePhysicalProcessorsFromCatProcCpuinfo(result.Output);
                return physicalProcessors;
            }
            catch (LinuxException ex)
            {
                // The timestamp is formatted with the default DateTimeOffset.ToString of the
                // current culture and is placed in front of the innermost message.
                Logger.LogSection(LogSection.Linux, LogLevel.Details, $"{DateTimeOffset.Now} - {ex.GetInnermostExceptionMessage()}");
                return new List<LinuxPhysicalProcessor>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Error, $"{DateTimeOffset.Now} - {ex.GetInnermostExceptionMessage()}");
                return new List<LinuxPhysicalProcessor>();
            }
        }

        /// <summary>
        /// Runs the SystctlHwNcpuHwModel command constant; the parser method name is singular but
        /// returns a list, which is passed back unchanged.
        /// </summary>
        public List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithSystctlHwNcpuHwModel(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Details, "Get CPU information with systctl -n hw.ncpu hw.model command.");
            try
            {
                var result = dataSource.RunCommand(LinuxCommandConstants.SystctlHwNcpuHwModel, false);
                result.Output = CommandHelper.CleanCommandResult(result.Output);

                // A dedicated validator method checks this output before the parser sees it,
                // mirroring the lscpu and cpuinfo paths.
                _processorCommandsValidator.ValidateSystctlHwNcpuHwModelCommand(result);
                Logger.LogSection(LogSection.Linux, LogLevel.Details, "Success get CPU information with systctl -n hw.ncpu hw.model command. Command result:\n" + result.Output);

                var physicalProcessors = _processorParser.ParsePhysicalProcessorFromSystctlHwNcpuHwModel(result.Output);
                return physicalProcessors;
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Details, $"{DateTimeOffset.Now} - {ex.GetInnermostExceptionMessage()}");
                return new List<LinuxPhysicalProcessor>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Error, $"{DateTimeOffset.Now} - {ex.GetInnermostExceptionMessage()}");
                return new List<LinuxPhysicalProcessor>();
            }
        }

        /// <summary>
        /// Fetches output through GetPrtconfData instead of RunCommand, so no CleanCommandResult or
        /// validator call happens here; any cleaning or checking is left to the helper.
        /// </summary>
        public List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithPrtconf(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Details, "Get CPU information with prtconf command.");
            try
            {
                var commandResult = _prtconfCommandCommon.GetPrtconfData(dataSource);
                // The helper result is concatenated directly into the log text, so its string form
                // is what gets logged.
                Logger.LogSection(LogSection.Linux, LogLevel.Details, "Success get CPU information with prtconf command. Command result:\n" + commandResult);

                var physicalProcessors = _processorParser.ParsePhysicalProcessorFromPrtconf(commandResult);
                return physicalProcessors;
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Details, $"{DateTimeOffset.Now} - {ex.GetInnermostExceptionMessage()}");
                return new List<LinuxPhysicalProcessor>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Error, $"{DateTimeOffset.Now} - {ex.GetInnermostExceptionMessage()}");
                return new List<LinuxPhysicalProcessor>();
            }
        }

        /// <summary>
        /// Delegates to the shared prtconf routine; the label is used only in log text, and the
        /// standard prtconf parser is applied to the output.
        /// </summary>
        public List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithUsrSbinPrtconf(IDataSource dataSource)
        {
            return GetPhysicalProcessorsFromPrtconf(dataSource, "usr/sbin/prtconf", _processorParser.ParsePhysicalProcessorFromPrtconf);
        }

        /// <summary>
        /// Reads the same GetUsrSbinPrtconfData output as the /usr/sbin variant and differs only in
        /// the parser used, so both issue the same helper call.
        /// </summary>
        public List<LinuxPhysicalProcessor> GetAixPhysicalProcessorsWithPrtconf(IDataSource dataSource)
        {
            return GetPhysicalProcessorsFromPrtconf(dataSource, "Aix prtconf", _processorParser.ParseAixPhysicalProcessorFromPrtconf);
        }

        /// <summary>
        /// The command argument is display text for logs and is never executed. parseData lets each
        /// caller choose how the shared output is turned into processors, and any failure yields an
        /// empty list.
        /// </summary>
        private List<LinuxPhysicalProcessor> GetPhysicalProcessorsFromPrtconf(IDataSource dataSource, string command,
            Func<string, List<LinuxPhysicalProcessor>> parseData)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Details, "Get CPU information with " + command);

            try
            {
                var commandResult = _prtconfCommandCommon.GetUsrSbinPrtconfData(dataSource);
                Logger.LogSection(LogSection.Linux, LogLevel.Details, $"Success get CPU information with {command} command. Command result:\n" + commandResult);

                // Exceptions thrown inside the supplied parser are also caught by the blocks
                // below, not passed to the caller.
                return parseData(commandResult);
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Details, $"{DateTimeOffset.Now} - {ex.GetInnermostExceptionMessage()}");
                return new List<LinuxPhysicalProcessor>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Error, $"{DateTimeOffset.Now} - {ex.GetInnermostExceptionMessage()}");
                return new List<LinuxPhysicalProcessor>();
            }
        }

        /// <summary>
        /// Unlike the list-returning methods, this one returns null on any failure, so callers must
        /// treat null as "SMT thread count unavailable".
        /// </summary>
        public int? GetAixSmtThreadsWithLsattr(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Details, "Get SMT threads with lsattr command.");

            try
            {
                var result = dataSource.RunCommand(LinuxCommandConstants.Lsattr, false);
                result.Output = CommandHelper.CleanCommandResult(result.Output);

                // The AIX lsattr validator is used here; once it passes, the cleaned text is
                // logged and parsed into the thread count.
                _processorCommandsValidator.ValidateAixLsattrProcessorCommand(result);
                Logger.LogSection(LogSection.Linux, LogLevel.Details, "Success get SMT threads with lsattr command. Command result:\n" + result.Output);

                var smtThreads = _processorParser.ParseAixSmtThreadsFromLsattr(result.Output);
                return smtThreads;
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Details, $"{DateTimeOffset.Now} - {ex.GetInnermostExceptionMessage()}");
                return null;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Error, $"{DateTimeOffset.Now} - {ex.GetInnermostExceptionMessage()}");
                return null;
            }
        }

        /// <summary>
        /// Returns the model name as a single string, or null when running, validating or parsing
        /// throws.
        /// </summary>
        public string GetPhysicalProcessorModelNameWithPsrinfoPv(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Details, "Get CPU model name with psrinfo -pv command.");
            try
            {
                var result = dataSource.RunCommand(LinuxCommandConstants.PsrinfoPv, false);
                result.Output = CommandHelper.CleanCommandResult(result.Output);

                _processorCommandsValidator.ValidateModelNameWithPsrinfoPvCommand(result);
                Logger.LogSection(LogSection.Linux, LogLevel.Details, "Success get CPU model name with psrinfo -pv command. Command result:\n" + result.Output);

                var physicalProcessorModelName = _processorParser.ParsePhysicalProcessorModelNameFromPsrinfoPv(result.Output);
                return physicalProcessorModelName;
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Details, $"{DateTimeOffset.Now} - {ex.GetInnermostExceptionMessage()}");
                return null;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Error, $"{DateTimeOffset.Now} - {ex.GetInnermostExceptionMessage()}");
                return null;
            }
        }

        /// <summary>
        /// Runs a different command constant and validator method than the plain psrinfo method,
        /// but reuses ParsePhysicalProcessorModelNameFromPsrinfoPv, so both outputs must share the
        /// layout that parser expects.
        /// </summary>
        public string GetPhysicalProcessorModelNameWithUsrSbinPsrinfoPv(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Details, "Get CPU model name with /usr/sbin/psrinfo -pv command.");
            try
            {
                var result = dataSource.RunCommand(LinuxCommandConstants.UsrSbinPsrinfoPv, false);
                result.Output = CommandHelper.CleanCommandResult(result.Output);

                _processorCommandsValidator.ValidateModelNameWithUsrSbinPsrinfoPvCommand(result);
                Logger.LogSection(LogSection.Linux, LogLevel.Details, "Success get CPU model name with /usr/sbin/psrinfo -pv command. Command result:\n" + result.Output);

                var physicalProcessorModelName = _processorParser.ParsePhysicalProcessorModelNameFromPsrinfoPv(result.Output);
                return physicalProcessorModelName;
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Details, $"{DateTimeOffset.Now} - {ex.GetInnermostExceptionMessage()}");
                return null;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Error, $"{DateTimeOffset.Now} - {ex.GetInnermostExceptionMessage()}");
                return null;
            }
        }

        /// <summary>
        /// Output comes from the machinfo helper, so no cleaning or validation happens here before
        /// ParsePhysicalProcessorFromUsrContribBinMachinfo.
        /// </summary>
        public List<LinuxPhysicalProcessor> GetPhysicalProcessorsWithUsrContribBinMachinfo(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Details, "Get CPU information with /usr/contrib/bin/machinfo command.");
            try
            {
                var commandResult = _machinfoCommandCommon.GetUsrContribBinMachinfoData(dataSource);
                Logger.LogSection(LogSection.Linux, LogLevel.Details, "Success get CPU information with /usr/contrib/bin/machinfo command. Command result:\n" + commandResult);

                var physicalProcessors = _processorParser.ParsePhysicalProcessorFromUsrContribBinMachinfo(commandResult);
                return physicalProcessors;
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Details, $"{DateTimeOffset.Now} - {ex.GetInnermostExceptionMessage()}");
                return new List<LinuxPhysicalProcessor>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Error, $"{DateTimeOffset.Now} - {ex.GetInnermostExceptionMessage()}");
                return new List<LinuxPhysicalProcessor>();
            }
        }

        /// <summary>
        /// Produces LinuxProcessor entries rather than LinuxPhysicalProcessor, reading the
        /// ProcessorInformation DMI type through the smbios executable path and sudo flag from
        /// smbiosCommandsInfo. A null smbiosCommandsInfo raises an exception that the general catch
        /// turns into an empty list.
        /// </summary>
        public List<LinuxProcessor> GetProcessorWithSmbios(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Details, "Get Processor information with smbios command.");
            try
            {
                var commandResult = _smbiosCommandsCommon.GetSmbiosData(dataSource,
                    smbiosCommandsInfo.SmbiosCommandPath, DmiType.ProcessorInformation, smbiosCommandsInfo.RunAsSudo);
                Logger.LogSection(LogSection.Linux, LogLevel.Details, "Success get hard drive information with smbios command. Command result:\n" + commandResult);

                // The split pattern from smbiosCommandsInfo tells the parser how to divide the
                // combined output into separate processor records.
                var processor = _processorParser.ParseProcessorsFromSmbios(commandResult, smbiosCommandsInfo.SmbiosCommandSplitPattern);
                return processor;
            }
            catch (LinuxException ex)
            {
                // These catch blocks log without the timestamp prefix used by most other methods
                // here.
                Logger.LogSection(LogSection.Linux, LogLevel.Details, ex.GetInnermostExceptionMessage());
                return new List<LinuxProcessor>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Error, ex.GetInnermostExceptionMessage());
                return new List<LinuxProcessor>();
            }
        }

        /// <summary>
        /// Calls the same GetSmbiosData helper as the smbios method; only the executable path, the
        /// split pattern and the parser method differ, while DmiType.ProcessorInformation and
        /// RunAsSudo are shared.
        /// </summary>
        public List<LinuxProcessor> GetProcessorWithDmidecode(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo)
        {
            Logger.LogSection(LogSection.Linux, LogLevel.Details, "Get Processor information with dmidecode command.");
            try
            {
                var commandResult = _smbiosCommandsCommon.GetSmbiosData(dataSource,
                    smbiosCommandsInfo.DmidecodeCommandPath, DmiType.ProcessorInformation, smbiosCommandsInfo.RunAsSudo);
                Logger.LogSection(LogSection.Linux, LogLevel.Details, "Success get Processor information with dmidecode command. Command result:\n" + commandResult);

                // DmidecodeCommandSplitPattern is passed instead of the smbios pattern because the
                // parser needs the record separator that matches this command's output.
                var processor = _processorParser.ParseProcessorsFromDmidecode(commandResult, smbiosCommandsInfo.DmidecodeCommandSplitPattern);
                return processor;
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Details, ex.GetInnermostExceptionMessage());
                return new List<LinuxProcessor>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Linux, LogLevel.Error, ex.GetInnermostExceptionMessage());
                return new List<LinuxProcessor>();
            }
        }

        #endregion Methods
    }
}
