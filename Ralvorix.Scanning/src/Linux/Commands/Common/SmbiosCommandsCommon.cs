/*
 * Locates the smbios and dmidecode executables on a Linux target and reads SMBIOS data through an
 * IDataSource that runs shell commands. Each probe runs one command, passes the result to the
 * injected validator, and returns either a path or null, so a caller can try the probes one after
 * another until one gives a path. Lookups use either "command -v", optionally under sudo, or stat
 * on a fixed path without sudo, and accept a stat result only when it reports a regular file.
 * GetSmbiosData and CheckSmbiosPath take a path that has already been found. LinuxException is
 * logged at verbose level and any other exception at warning level.
 */
using System;
using Ralvorix.IScanning.Linux.Commands.Common;
using Ralvorix.IScanning.Linux.Parsers.Common;
using Ralvorix.IScanning.Linux.Validators;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Exceptions;

namespace Ralvorix.Scanning.Linux.Commands.Common
{
    /// <summary>
    /// Holds no state besides its two injected collaborators, so one instance can be reused for any
    /// number of data sources.
    /// </summary>
    public class SmbiosCommandsCommon : ISmbiosCommandsCommon
    {
        /// <summary>
        /// Used only by CheckSmbiosPath, to reduce raw check output before validation.
        /// </summary>
        private readonly ISmbiosCommandsParsersCommon smbiosCommandsParsersCommon;
        /// <summary>
        /// Decides whether each command result is acceptable; every public method calls it after
        /// running its command.
        /// </summary>
        private readonly ISmbiosCommandsCommonValidator commandsCommonValidator;

        public SmbiosCommandsCommon(ISmbiosCommandsParsersCommon smbiosCommandsParsersCommon,
            ISmbiosCommandsCommonValidator commandsCommonValidator)
        {
            // Missing dependencies fail here at construction instead of later, on the first
            // command that would use them.
            this.smbiosCommandsParsersCommon = smbiosCommandsParsersCommon ??
                                               throw new ArgumentNullException(
                                                   "Fatal error: smbiosCommandsParser can't be null");
            this.commandsCommonValidator = commandsCommonValidator ??
                                           throw new ArgumentNullException(
                                               "Fatal error: smbiosCommandsCommonValidator can't be null");
        }


        /// <summary>
        /// Has no try/catch, so failures from RunCommand or the validator reach the caller
        /// directly, unlike the path probes, which return null.
        /// </summary>
        public string GetSmbiosData(IDataSource dataSource, string dmidecodepath, DmiType type, bool useSudo)
        {
            // The enum is cast to its numeric value, so a DmiType member with value 17 and the
            // path "/usr/sbin/dmidecode" give "/usr/sbin/dmidecode -t 17".
            var commandResult = dataSource.RunCommand(dmidecodepath + " -t " + (int) type, useSudo);
            // Cleaning happens before validation, so the validator and the caller both see the
            // cleaned text.
            commandResult.Output = CommandHelper.CleanCommandResult(commandResult.Output);
            commandsCommonValidator.ValidateSmBiosDataCommand(commandResult, dataSource.UserName);
            return commandResult.Output;
        }

        /// <summary>
        /// Returns path of smbios command using v command
        /// </summary>
        /// <param name="dataSource">DataSource instance</param>
        /// <returns>Path of smbios command result</returns>
        public string GetSmbiosPathWithCommandVSmbios(IDataSource dataSource, bool useSudo = false)
        {
            try
            {
                // "command -v" is a shell builtin that prints the resolved location of the named
                // command, so the output is expected to be a single path.
                var commandResult = dataSource.RunCommand("command -v smbios", useSudo);
                commandResult.Output = CommandHelper.CleanCommandResult(commandResult.Output);
                commandsCommonValidator.ValidateVSmbiosCommand(commandResult, dataSource.UserName);
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Verbose,
                    "GetSmbiosPathUsingCommandV smbios path = " + commandResult.Output);
                // Trim removes whitespace left around the path, so callers can put the result
                // straight in front of arguments.
                return commandResult.Output.Trim();
            }
            catch (Exceptions.LinuxException e)
            {
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Warning, e.GetInnermostExceptionMessage());
                return null;
            }
        }

        /// <summary>
        /// Returns path of smbios command using stat /usr/sbin/smbios
        /// </summary>
        /// <param name="dataSource">DataSource instance</param>
        /// <returns>Path of smbios command result</returns>
        public string GetSmbiosPathWithUsrSbinSmbios(IDataSource dataSource)
        {
            try
            {
                var smbiosCommandPath = "/usr/sbin/smbios";
                var getPathCommandResult =
                    dataSource.RunCommand("stat " + smbiosCommandPath + " && src=" + smbiosCommandPath,
                        false);
                commandsCommonValidator.ValidateGetSmbiosPathCommand(getPathCommandResult, dataSource.UserName);
                // stat describes the file type in words. A plain binary reports "regular file"; a
                // symbolic link or a missing file does not, so either case returns null here.
                if (!getPathCommandResult.Output.Contains("regular file"))
                {
                    return null;
                }
                return smbiosCommandPath.Trim();
            }
            catch (Exceptions.LinuxException e)
            {
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Warning, e.GetInnermostExceptionMessage());
                return null;
            }
        }

        /// <summary>
        /// Returns path of smbios command using stat /sbin/smbios
        /// </summary>
        /// <param name="dataSource">DataSource instance</param>
        /// <returns>Path of smbios command result</returns>
        public string GetSmbiosPathWithSbinSmbios(IDataSource dataSource)
        {
            try
            {
                var smbiosCommandPath = "/sbin/smbios";
                // Same probe as the /usr/sbin variant, with only the fixed path changed.
                var getPathCommandResult =
                    dataSource.RunCommand("stat " + smbiosCommandPath + " && src=" + smbiosCommandPath,
                        false);
                commandsCommonValidator.ValidateGetSmbiosPathCommand(getPathCommandResult, dataSource.UserName);
                if (!getPathCommandResult.Output.Contains("regular file"))
                {
                    return null;
                }
                return smbiosCommandPath.Trim();
            }
            catch (Exceptions.LinuxException e)
            {
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Warning, e.GetInnermostExceptionMessage());
                return null;
            }
        }

        /// <summary>
        /// Returns path of dmidecode command using v command 
        /// </summary>
        /// <param name="dataSource">DataSource instance</param>
        /// <returns>Path of dmidecode command result</returns>
        public string GetDmidecodePathWithCommandVDmidecode(IDataSource dataSource, bool useSudo = false)
        {
            try
            {
                var commandResult = dataSource.RunCommand("command -v dmidecode", useSudo);
                // Trailing newlines are removed before cleaning, and the null-conditional passes a
                // null output on as null instead of throwing here.
                commandResult.Output =
                    CommandHelper.CleanCommandResult(commandResult.Output?.TrimEnd('\n'));
                // Uses the dmidecode-specific validator, so a rejection is reported against
                // dmidecode rather than smbios.
                commandsCommonValidator.ValidateVDmidecodeCommand(commandResult, dataSource.UserName);
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Verbose,
                    "GetDmidecodePathUsingCommandV dmidecode path = " + commandResult.Output);
                return commandResult.Output.Trim();
            }
            catch (Exceptions.LinuxException e)
            {
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Warning, e.GetInnermostExceptionMessage());
                return null;
            }
        }

        /// <summary>
        /// Returns path of dmidecode command using stat /usr/sbin/dmidecode
        /// </summary>
        /// <param name="dataSource">DataSource instance</param>
        /// <returns>Path of dmidecode command result</returns>
        public string GetDmidecodePathWithUsrSbinDmidecode(IDataSource dataSource)
        {
            try
            {
                var dmidecodePath = "/usr/sbin/dmidecode";
                var getPathCommandResult =
                    dataSource.RunCommand("stat " + dmidecodePath + " && src=" + dmidecodePath, false);
                // These stat probes use ValidateDmidecodeCommand, while the smbios stat probes use
                // ValidateGetSmbiosPathCommand.
                commandsCommonValidator.ValidateDmidecodeCommand(getPathCommandResult, dataSource.UserName);
                // With stat's wording, "/usr/sbin/dmidecode" is returned only when it is a regular
                // file. If it is a symlink, stat reports "symbolic link" and the probe returns
                // null.
                if (!getPathCommandResult.Output.Contains("regular file"))
                {
                    return null;
                }
                return dmidecodePath.Trim();
            }
            catch (Exceptions.LinuxException e)
            {
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Warning, e.GetInnermostExceptionMessage());
                return null;
            }
        }

        /// <summary>
        /// Returns path of dmidecode command using stat /sbin/dmidecode
        /// </summary>
        /// <param name="dataSource">DataSource instance</param>
        /// <returns>Path of dmidecode command result</returns>
        public string GetDmidecodePathWithSbinDmidecode(IDataSource dataSource)
        {
            try
            {
                var dmidecodePath = "/sbin/dmidecode";
                var getPathCommandResult =
                    dataSource.RunCommand("stat " + dmidecodePath + " && src=" + dmidecodePath, false);
                commandsCommonValidator.ValidateDmidecodeCommand(getPathCommandResult, dataSource.UserName);
                if (!getPathCommandResult.Output.Contains("regular file"))
                {
                    return null;
                }
                return dmidecodePath.Trim();
            }
            catch (Exceptions.LinuxException e)
            {
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Warning, e.GetInnermostExceptionMessage());
                return null;
            }
        }

        /// <summary>
        /// Checks that a found smbios path really runs. parameterForCheck is appended with no
        /// separator, so it must carry its own leading space: " -v" with "/sbin/smbios" runs
        /// "/sbin/smbios -v".
        /// </summary>
        public void CheckSmbiosPath(IDataSource dataSource, string smbiosCommandPath, string parameterForCheck,
            bool useSudo)
        {
            try
            {
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Verbose,
                    "CheckSmbiosPath started: Executing command: " + smbiosCommandPath + parameterForCheck + (useSudo ? " | using sudo" : string.Empty));
                var commandResult = dataSource.RunCommand(smbiosCommandPath + parameterForCheck, useSudo);
                commandResult.Output = CommandHelper.CleanCommandResult(commandResult.Output);
                // The parser reduces the cleaned output before validation, and the validator also
                // receives the path so it can use it in its result.
                commandResult.Output = smbiosCommandsParsersCommon.ParseResultFromCheckSmbiosPath(commandResult.Output);
                commandsCommonValidator.ValidateCheckSmbiosPath(commandResult, dataSource.UserName, smbiosCommandPath);
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Verbose,
                    "CheckSmbiosPath result. - Result: " + commandResult.Output);
            }
            catch (Exceptions.LinuxException e)
            {
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                // "throw;" rethrows with the original stack trace, so callers can tell a rejected
                // path from a passed check.
                throw;
            }
            catch (Exception e)
            {
                // Other exceptions are only logged, and the method then returns normally, the same
                // way it does after a successful check.
                Logger.LogSection(LogSection.Automaticscanning, LogLevel.Warning, e.GetInnermostExceptionMessage());
            }
        }
    }
}
