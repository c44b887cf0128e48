/*
 * Collects sound card data from a Linux host by running shell commands through an IDataSource and
 * passing their output to ISoundCardParser. Each query method follows the same steps: log the
 * attempt, run one command, clean its output, validate it, log the raw text, then parse or trim
 * it. Failures never reach the caller: they are logged, and list methods return an empty list
 * while single-value methods return null. The HAL methods work together through their inputs:
 * names from hal-find-by-property can be passed as soundCardName to get a parent UDI, which can
 * then be passed as parentName to read the card id and vendor.
 */
using System;
using System.Collections.Generic;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Commands.Common;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Exceptions;

namespace Ralvorix.Scanning.Linux.Commands
{
    public class SoundCardCommands : ISoundCardCommands
    {
        /// <summary>
        /// Turns raw command output into sound card objects, name lists or trimmed single values.
        /// </summary>
        private readonly ISoundCardParser _soundCardParser;
        /// <summary>
        /// Used only to answer whether HAL is present on the data source.
        /// </summary>
        private readonly IHalCommandsCommon _halCommandsCommon;
        /// <summary>
        /// Checks lspci output only; the other commands use CommandHelper.ValidateResult.
        /// </summary>
        private readonly ISoundCardCommandsValidator _soundCardCommandsValidator;

        /// <summary>
        /// Each dependency is null-checked here, so a missing one fails at construction instead of
        /// on the first scan.
        /// </summary>
        public SoundCardCommands(ISoundCardParser soundCardParser, IHalCommandsCommon halCommandsCommon, ISoundCardCommandsValidator soundCardCommandsValidator)
        {
            _soundCardParser = soundCardParser ?? throw new ArgumentNullException(nameof(soundCardParser));
            _halCommandsCommon = halCommandsCommon ?? throw new ArgumentNullException(nameof(halCommandsCommon));
            _soundCardCommandsValidator = soundCardCommandsValidator ?? throw new ArgumentNullException(nameof(soundCardCommandsValidator));
        }

        /// <summary>
        /// Only this method lets the caller request sudo; every other command here runs with sudo
        /// off.
        /// </summary>
        public List<LinuxSoundCard> GetSoundCardsWithLspciVm(IDataSource dataSource, bool useSudo = false)
        {
            Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, "Getting sound cards via lspci -vmm", LoggingType.NormalFile);
            try
            {
                var commandResult = dataSource.RunCommand("lspci -vmm", useSudo);
                // The cleaned text is written back into commandResult, so the validator and the
                // parser both receive cleaned output rather than the raw output.
                commandResult.Output = CommandHelper.CleanCommandResult(commandResult.Output);
                // The validator gets the whole command result and the data source's user name; any
                // exception it throws is handled by the catch blocks below.
                _soundCardCommandsValidator.ValidateLspciCommand(commandResult, dataSource.UserName);
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, "RESULT OF lspci -vmm\n" + commandResult.Output, LoggingType.NormalFile);
                return _soundCardParser.ParseSoundCardsFromLspciVm(commandResult.Output);
            }
            catch (LinuxException linuxException)
            {
                // A LinuxException is treated as an expected failure and logged only at Verbose
                // level. The empty list lets the caller move on to another source.
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, linuxException.GetInnermostExceptionMessage(), LoggingType.NormalFile);
                return new List<LinuxSoundCard>();
            }
            catch (Exception exception)
            {
                // Any other exception is logged at Error level but still ends in an empty list. A
                // caller therefore cannot tell a failed command from a host with no sound cards.
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Error, exception.GetInnermostExceptionMessage(), LoggingType.NormalFile);
                return new List<LinuxSoundCard>();
            }
        }

        /// <summary>
        /// Runs lshw without sudo and returns lshw's XML output parsed into sound cards, or an
        /// empty list on any failure.
        /// </summary>
        public List<LinuxSoundCard> GetSoundCardsWithLshw(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, "Getting sound cards via lshw -xml -quiet", LoggingType.NormalFile);
            try
            {
                // Cleaning happens before validation, so ValidateResult checks the cleaned text.
                var result = CommandHelper.CleanCommandResult(dataSource.RunCommand("lshw -xml -quiet", false).Output);
                CommandHelper.ValidateResult(result);
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, "RESULT OF lshw -xml -quiet\n" + result, LoggingType.NormalFile);
                return _soundCardParser.ParseSoundCardsFromLshw(result);
            }
            catch (LinuxException linuxException)
            {
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, linuxException.GetInnermostExceptionMessage(), LoggingType.NormalFile);
                return new List<LinuxSoundCard>();
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Error, exception.GetInnermostExceptionMessage(), LoggingType.NormalFile);
                return new List<LinuxSoundCard>();
            }
        }

        /// <summary>
        /// Logs at Info level, unlike the Verbose logs elsewhere, then passes the question straight
        /// to the shared HAL helper. This method does not catch exceptions.
        /// </summary>
        public bool IsHalAvailable(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Info, "Getting sound cards via hal", LoggingType.NormalFile);

            return _halCommandsCommon.IsHalAvailable(dataSource);
        }

        /// <summary>
        /// Returns the HAL device names whose info.category is audio, or an empty list if the
        /// command or the parse fails.
        /// </summary>
        public List<string> GetSoundCardNamesWithHalFindByProperty(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, "Getting sound card ids via hal-find-by-property --key info.category --string audio", LoggingType.NormalFile);
            try
            {
                // Cleaning and validation share this line; validation must come before the log and
                // parse below.
                var result = CommandHelper.CleanCommandResult(dataSource.RunCommand("hal-find-by-property --key info.category --string audio", false).Output); CommandHelper.ValidateResult(result);
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, "RESULT OF hal-find-by-property --key info.category --string audio:\n" + result, LoggingType.NormalFile);
                return _soundCardParser.ParseSoundCardsFromHallFindByProperty(result);
            }
            catch (LinuxException linuxException)
            {
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, linuxException.GetInnermostExceptionMessage(), LoggingType.NormalFile);
                return new List<string>();
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Error, exception.GetInnermostExceptionMessage(), LoggingType.NormalFile);
                return new List<string>();
            }
        }

        /// <summary>
        /// Reads the info.parent property of one HAL device and returns it without its trailing
        /// newline.
        /// </summary>
        public string GetParentWithHalGetProperty(IDataSource dataSource, string soundCardName)
        {
            Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, "Getting sound card parent hal-get-property", LoggingType.NormalFile);
            try
            {
                // The name is quoted before it is joined into the command line, so spaces or
                // quotes in it stay within one argument.
                var result = CommandHelper.CleanCommandResult(dataSource.RunCommand("hal-get-property --udi " + QuoteArgument(soundCardName) + " --key info.parent", false).Output);
                CommandHelper.ValidateResult(result);
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, "RESULT OF Getting sound card parent hal-get-property:\n" + result, LoggingType.NormalFile);
                return _soundCardParser.TrimTrailingNewline(result);
            }
            catch (LinuxException linuxException)
            {
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, linuxException.GetInnermostExceptionMessage(), LoggingType.NormalFile);
                // These single-value methods return null, not an empty string, on failure. Callers
                // must check for null before using the result.
                return null;
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Error, exception.GetInnermostExceptionMessage(), LoggingType.NormalFile);
                return null;
            }
        }

        /// <summary>
        /// Reads sound.card_id from the given parent UDI, trimmed, or null on failure.
        /// </summary>
        public string GetCardWithHalGetProperty(IDataSource dataSource, string parentName)
        {
            Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, "Getting sound card parent hal-get-property", LoggingType.NormalFile);
            try
            {
                var result = CommandHelper.CleanCommandResult(dataSource.RunCommand("hal-get-property --udi " + QuoteArgument(parentName) + " --key sound.card_id", false).Output);
                CommandHelper.ValidateResult(result);
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, "RESULT OF Getting sound card parent hal-get-property:\n" + result, LoggingType.NormalFile);
                return _soundCardParser.TrimTrailingNewline(result);
            }
            catch (LinuxException linuxException)
            {
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, linuxException.GetInnermostExceptionMessage(), LoggingType.NormalFile);
                return null;
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Error, exception.GetInnermostExceptionMessage(), LoggingType.NormalFile);
                return null;
            }
        }

        /// <summary>
        /// Reads info.vendor from the given parent UDI, trimmed, or null on failure.
        /// </summary>
        public string GetVendorWithHalGetProperty(IDataSource dataSource, string parentName)
        {
            Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, "Getting sound card parent hal-get-property", LoggingType.NormalFile);
            try
            {
                var result = CommandHelper.CleanCommandResult(dataSource.RunCommand("hal-get-property --udi " + QuoteArgument(parentName) + " --key info.vendor", false).Output);
                CommandHelper.ValidateResult(result);
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, "RESULT OF Getting sound card parent hal-get-property:\n" + result, LoggingType.NormalFile);
                return _soundCardParser.TrimTrailingNewline(result);
            }
            catch (LinuxException linuxException)
            {
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Verbose, linuxException.GetInnermostExceptionMessage(), LoggingType.NormalFile);
                return null;
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.LinuxSoundCards, LogLevel.Error, exception.GetInnermostExceptionMessage(), LoggingType.NormalFile);
                return null;
            }
        }

        /// <summary>
        /// Wraps the value in single quotes for a POSIX shell and replaces each embedded quote with
        /// the sequence close-quote, escaped quote, reopen-quote. For example, a'b becomes
        /// 'a'\''b', and null becomes ''.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "'\\''") + "'";
        }
    }
}
