/*
 * Runs one of several df variants or lsblk against a data source, tidies the raw text with
 * CommandHelper, checks it, and hands it to the injected parser to build logical or physical disk
 * records. Each method follows the same path: log the command, run it, clean the output, validate
 * it, log the cleaned text, then parse. Exceptions raised inside the try do not escape. A
 * LinuxException is logged at Trace and any other exception at Error, and both yield a new empty
 * list, so a caller cannot tell a failed command from a host with no disks. The methods share no
 * state beyond the two injected collaborators, so they can be called in any order.
 */
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.Validators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Exceptions;
using System;
using System.Collections.Generic;

namespace Ralvorix.Scanning.Linux.Commands
{
    public class HardDiskCommands : IHardDiskCommands
    {
        /// <summary>
        /// Turns cleaned df output into LinuxHardDisk entries and lsblk output into
        /// LinuxPhysicalHardDisk entries, and is used by all seven methods.
        /// </summary>
        private readonly IHardDiskParser _hardDiskParser;
        /// <summary>
        /// Checks each command's result before parsing; GetHardDisksWithBdf does not use it and
        /// calls CommandHelper.ValidateResult on the bare string instead.
        /// </summary>
        private readonly IHardDiskCommandsValidator _hardDiskCommandsValidator;

        public HardDiskCommands(IHardDiskParser hardDiskParser, IHardDiskCommandsValidator hardDiskCommandsValidator)
        {
            // A missing parser fails here at construction rather than on the first scan.
            _hardDiskParser = hardDiskParser ?? throw new ArgumentNullException(nameof(hardDiskParser));
            _hardDiskCommandsValidator = hardDiskCommandsValidator;
        }

        /// <summary>
        /// Runs df with -T (filesystem type column), -k (1024-byte blocks) and -P (POSIX layout,
        /// one line per filesystem), then passes the result to ParseHardDisks.
        /// </summary>
        public List<LinuxHardDisk> GetHardDisksWithDfTk(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, "Running Harddisk command df -TkP ...");

            try
            {
                CommandResult result = dataSource.RunCommand("df -TkP", false);
                // The cleaned text is written back into result, so the validator, the trace log
                // and the parser all see the same string.
                result.Output = CommandHelper.CleanCommandResult(result.Output);

                // The return value is unused, so the check can stop parsing only by throwing, and
                // the catches below turn that into an empty list.
                _hardDiskCommandsValidator.ValidateDfTkCommand(result);

                // Logs the whole cleaned output, which grows with the number of mounts on the
                // host.
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, $"Found Harddisk content with command df -TkP: {result.Output}");

                return _hardDiskParser.ParseHardDisks(result.Output);
            }
            catch (LinuxException le)
            {
                // LinuxException is treated as an expected outcome, logged only at Trace and with
                // just the innermost message.
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, le.GetInnermostExceptionMessage());

                // A fresh list is returned each time and never null, so callers can iterate or add
                // to it without checks.
                return new List<LinuxHardDisk>();
            }
            catch (Exception e)
            {
                // Anything else, including the NullReferenceException from a null dataSource, is
                // logged at Error but still ends in an empty list.
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Error, e.GetInnermostExceptionMessage());

                return new List<LinuxHardDisk>();
            }
        }

        /// <summary>
        /// Same steps as GetHardDisksWithDfTk but without -T, so the output has no filesystem type
        /// column; it still goes to the same ParseHardDisks call.
        /// </summary>
        public List<LinuxHardDisk> GetHardDisksWithDfk(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, "Running Harddisk command df -kP ...");

            try
            {
                CommandResult result = dataSource.RunCommand("df -kP", false);
                result.Output = CommandHelper.CleanCommandResult(result.Output);

                _hardDiskCommandsValidator.ValidateDfkCommand(result);

                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, $"Found Harddisk content with command df -kP: {result.Output}");

                return _hardDiskParser.ParseHardDisks(result.Output);
            }
            catch (LinuxException le)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, le.GetInnermostExceptionMessage());

                return new List<LinuxHardDisk>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Error, e.GetInnermostExceptionMessage());

                return new List<LinuxHardDisk>();
            }
        }

        /// <summary>
        /// Adds -l, which limits df to local filesystems, so network mounts are left out of the
        /// result.
        /// </summary>
        public List<LinuxHardDisk> GetHardDisksWithDfl(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, "Running Harddisk command df -lPTk ...");

            try
            {
                CommandResult result = dataSource.RunCommand("df -lPTk", false);
                result.Output = CommandHelper.CleanCommandResult(result.Output);

                _hardDiskCommandsValidator.ValidateDflCommand(result);

                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, $"Found Harddisk content with command df -lPTk: {result.Output}");

                return _hardDiskParser.ParseHardDisks(result.Output);
            }
            catch (LinuxException le)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, le.GetInnermostExceptionMessage());

                return new List<LinuxHardDisk>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Error, e.GetInnermostExceptionMessage());

                return new List<LinuxHardDisk>();
            }
        }

        /// <summary>
        /// Uses the same flags as GetHardDisksWithDfTk in a different order (P, k, T) but validates
        /// with ValidateDfPkCommand.
        /// </summary>
        public List<LinuxHardDisk> GetHardDisksWithDfPk(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, "Running Harddisk command df -PkT ...");

            try
            {
                CommandResult result = dataSource.RunCommand("df -PkT", false);
                result.Output = CommandHelper.CleanCommandResult(result.Output);

                _hardDiskCommandsValidator.ValidateDfPkCommand(result);

                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, $"Found Harddisk content with command df -PkT: {result.Output}");

                return _hardDiskParser.ParseHardDisks(result.Output);
            }
            catch (LinuxException le)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, le.GetInnermostExceptionMessage());

                return new List<LinuxHardDisk>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Error, e.GetInnermostExceptionMessage());

                return new List<LinuxHardDisk>();
            }
        }

        /// <summary>
        /// Adds -h to -k, -P and -T; the parser receives whatever size format df prints for that
        /// combination.
        /// </summary>
        public List<LinuxHardDisk> GetHardDisksWithDfg(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, "Running Harddisk command df -kPTh ...");

            try
            {
                CommandResult result = dataSource.RunCommand("df -kPTh", false);
                result.Output = CommandHelper.CleanCommandResult(result.Output);

                _hardDiskCommandsValidator.ValidateDfgCommand(result);

                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, $"Found Harddisk content with command df -kPTh: {result.Output}");

                return _hardDiskParser.ParseHardDisks(result.Output);
            }
            catch (LinuxException le)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, le.GetInnermostExceptionMessage());

                return new List<LinuxHardDisk>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Error, e.GetInnermostExceptionMessage());

                return new List<LinuxHardDisk>();
            }
        }

        /// <summary>
        /// Runs /bin/df by absolute path and pipes it through three grep -v filters. Each filter
        /// drops every line that contains its word anywhere, so /dev/shm disappears, but so would
        /// any line whose device or mount point merely contains "shm".
        /// </summary>
        public List<LinuxHardDisk> GetHardDisksWithBdf(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, "Running Harddisk command /bin/df -kP | grep -v shm | grep -v tmpfs | grep -v iso9660 ...");

            string commandResult = "";
            try
            {
                commandResult = CommandHelper.CleanCommandResult(dataSource.RunCommand("/bin/df -kP | grep -v shm | grep -v tmpfs | grep -v iso9660", false).Output);
                // Only the cleaned text is checked, so nothing else in the command's result takes
                // part in the check.
                CommandHelper.ValidateResult(commandResult);

                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, $"Found Harddisk content with command /bin/df -kP | grep -v shm | grep -v tmpfs | grep -v iso9660: {commandResult}");

                return _hardDiskParser.ParseHardDisks(commandResult);
            }
            catch (LinuxException le)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, le.GetInnermostExceptionMessage());

                return new List<LinuxHardDisk>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Error, e.GetInnermostExceptionMessage());

                return new List<LinuxHardDisk>();
            }
        }

        /// <summary>
        /// Reads whole-disk devices rather than mounted filesystems, and returns a different record
        /// type, LinuxPhysicalHardDisk, built by a separate parser method.
        /// </summary>
        public List<LinuxPhysicalHardDisk> GetPhysicalHardDisksWithLsblk(IDataSource dataSource)
        {
            // The log text names a longer lsblk invocation with sudo and options than the command
            // actually run.
            Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, "Running Physical Harddisk command lsblk // sudo lsblk -l -d -e 2 -e 7 -o \"KNAME,TYPE,SIZE,MODEL,SERIAL,FSTYPE\" ...");

            try
            {
                // The validator and ParsePhysicalHardDisksFromLsblk read lsblk's JSON report (sizes
                // in bytes, whole disks only) with the columns of BlockDevice, so changing the
                // command line means changing both.
                CommandResult result = dataSource.RunCommand("lsblk -J -b -d -o NAME,SIZE,STATE,HCTL,MAJ:MIN,HOTPLUG,MODEL,SERIAL,VENDOR,REV,TYPE", false);
                // The validator and the parser both read this cleaned text, not the raw command
                // output.
                result.Output = CommandHelper.CleanCommandResult(result.Output);

                _hardDiskCommandsValidator.ValidateLsblkCommand(result);

                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, $"Found Physical Harddisk content: {result.Output}");

                return _hardDiskParser.ParsePhysicalHardDisksFromLsblk(result.Output);
            }
            catch (LinuxException le)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Trace, le.GetInnermostExceptionMessage());

                // On failure this returns an empty physical-disk list, in the same way as the df
                // methods.
                return new List<LinuxPhysicalHardDisk>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Info_Linux, LogLevel.Error, e.GetInnermostExceptionMessage());

                return new List<LinuxPhysicalHardDisk>();
            }
        }
    }
}
