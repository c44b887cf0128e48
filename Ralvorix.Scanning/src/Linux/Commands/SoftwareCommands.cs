/*
 * Collects the installed-software inventory of a Unix-like host by running one package-manager
 * query per method through an IDataSource and turning the text output into LinuxSoftware records.
 * Every method follows the same path: run a fixed shell command, check the result, log the output
 * at Trace, then hand it to the matching method of the injected parser. Some methods check the
 * result with the injected validator and the rest use the static CommandHelper.ValidateResult. The
 * two injected dependencies are the only state and are set once in the constructor, so the methods
 * are independent and can be called in any order. An exception during a query is logged and turned
 * into an empty list, except OperationCanceledException in the rpm and lslpp queries, which is
 * rethrown.
 */
namespace Ralvorix.Scanning.Linux.Commands
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    using Ralvorix.IScanning.Linux.Commands;
    using Ralvorix.IScanning.Linux.Parsers;
    using Ralvorix.Scanning.Linux.Commands.Common;
    using Ralvorix.Scanning.Linux.Exceptions;
    using Ralvorix.Scanning.Linux.IValidators;
    using Ralvorix.Service.Domain.Linux;
    using Ralvorix.Service.Logging;
    using Ralvorix.Service.Utilities.DataSource;
    using Ralvorix.Service.Utilities.Exceptions;

    #endregion

    /// <summary>
    /// Holds no per-call state, so one instance can serve several data sources. The caller chooses
    /// which method fits a host; nothing in this class checks which package manager the host has.
    /// </summary>
    public class SoftwareCommands : ISoftwareCommands
    {
        /// <summary>
        /// Turns raw command output into LinuxSoftware lists; each query method calls exactly one
        /// of its parse methods.
        /// </summary>
        private readonly ISoftwareParser _softwareParser;

        /// <summary>
        /// Used by the dpkg-query, dpkg, rpm, pkg info, pkg_info -I and snap queries, which pass it
        /// the whole command result. The other queries only pass the output string to
        /// CommandHelper.ValidateResult.
        /// </summary>
        private readonly ISoftwareCommandsValidator _softwareValidator;

        /// <summary>
        /// Stores both collaborators without null checks. A null one only shows up when a query
        /// runs, where the general catch turns the NullReferenceException into an Error log and an
        /// empty list.
        /// </summary>
        public SoftwareCommands(ISoftwareParser softwareParser, ISoftwareCommandsValidator softwareValidator)
        {
            _softwareParser = softwareParser;
            _softwareValidator = softwareValidator;
        }


        #region ISoftwareCommands members

        /// <summary>
        /// Returns one record per dpkg-query line, or an empty list when running, validating or
        /// parsing fails.
        /// </summary>
        public List<LinuxSoftware> GetSoftwareWithDpkgQuery(IDataSource dataSource)
        {
            // One line per package: name|version|architecture|summary|installed size. The field
            // order must match ParseSoftwareFromDpkgQuery.
            const string command = "dpkg-query -f '${Package}|${Version}|${Architecture}|${binary:Summary}|${Installed-Size}\\n' -W";
            Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"GetSoftwareWithDpkgQuery()", LoggingType.WTS);

            try
            {
                var result = dataSource.RunCommand(command, false);
                // The cleaned text is written back into result.Output so that the validator, the
                // log and the parser all see it. This is the only query in the class that cleans
                // its output before validation.
                result.Output = CommandHelper.CleanCommandResult(result.Output);

                // Validation runs before the output is logged, so output that fails validation
                // never reaches the Trace log; only the exception message does. The other queries
                // use the same order.
                _softwareValidator.ValidateDpkgQueryCommand(result);
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"Command {command} output :  {result.Output}", LoggingType.WTS);

                return _softwareParser.ParseSoftwareFromDpkgQuery(result.Output);
            }
            catch (LinuxException ex)
            {
                // LinuxException is logged only at Trace, while any other exception goes to Error.
                // Both paths return a fresh empty list, so a caller cannot tell a failed query
                // from a host with no packages of this kind.
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Error, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
        }



        public List<LinuxSoftware> GetSoftwareWithDpkg(IDataSource dataSource)
        {
            // dpkg --list starts each package row with a two-letter status. The grep keeps ii
            // (installed), hi (held and installed) and rc (removed, configuration files left) and
            // drops header lines and other states. As a result, removed packages that still have
            // configuration files reach the parser too.
            const string command = "dpkg --list | grep -E '^ii|^hi|^rc'";
            Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"GetSoftwareWithDpkg()", LoggingType.WTS);

            try
            {
                // Unlike the dpkg-query path, the raw output goes to the validator and the parser
                // without CleanCommandResult.
                var result = dataSource.RunCommand(command, false);

                _softwareValidator.ValidateDpkgCommand(result);
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"Command {command} output :  {result.Output}", LoggingType.WTS);

                return _softwareParser.ParseDpkgSoftware(result.Output);
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Error, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
        }


        public List<LinuxSoftware> GetSoftwareWithRpm(IDataSource dataSource)
        {

            // The query format has no newline, so records are not line-separated: each ends with
            // the literal <EOR> marker, as in
            // name;arch;version;release;installtime;size|vendor;<EOR>. Fields are separated by
            // ';', except size and vendor, which are joined by '|'.
            const string command = "rpm -qa --queryformat \"%{NAME};%{ARCH};%{VERSION};%{RELEASE};%{INSTALLTIME};%{SIZE}|%{VENDOR};<EOR>\"";
            Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"GetSoftwareWithRpm()", LoggingType.WTS);


            try
            {

                var result = dataSource.RunCommand(command, false);

                _softwareValidator.ValidateRpmCommand(result);

                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"Command {command} output :  {result.Output}", LoggingType.WTS);
                return _softwareParser.ParseRpmSoftware(result.Output);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Error, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
        }

        public List<LinuxSoftware> GetSoftwareWithPkgSpaceInfo(IDataSource dataSource)
        {
            // For every package name in the first column of pkg info, a sub-shell echoes the name
            // and an escaped ';'. It then adds the package's dependencies, taken from the line
            // after 'All dependencies' in pkg info -d, with the fields joined by commas. Each line
            // is appended with >> to a file named all in the shell's working directory.
            const string command = "pkg info | awk '{ print $1 }' | xargs -I{} sh -c 'echo {}\\; `pkg info -d {} | awk \\'/^All dependencies$/ {getline; for (x=1;x<=NF; x++) printf(\"%s%s\", $x, (x==NF) ? \"\\n\" : \",\")}\\'` >> all'";
            Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"GetSoftwareWithPkgSpaceInfo()", LoggingType.WTS);


            try
            {
                var result = dataSource.RunCommand(command, false);

                _softwareValidator.ValidatePkgSpaceInfoCommand(result);
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"Command {command} output :  {result.Output}", LoggingType.WTS);

                // Uses the same BSD parser as GetSoftwareWithPkgUnderscoreInfo, so a change to
                // either command's line layout affects how the other is parsed.
                return _softwareParser.ParseSoftwareFromPkgInfoForBsd(result.Output);
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Error, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
        }

        public List<LinuxSoftware> GetSoftwareWithPkgUnderscoreInfo(IDataSource dataSource)
        {
            // For each package, the line holds the name and ';', then the output of pkg_info -r
            // run through the awk program in the file simon.awk, which is read from the working
            // directory. Next come ';+;' and the package's Comment line. As in the pkg info query,
            // each line is appended to the file all.
            const string command = "pkg_info | awk '{ print $1 }' | xargs -I{} sh -c 'echo {}\\; `pkg_info -r {} | awk -f simon.awk` \\;+\\; `pkg_info {} | egrep '^Comment'` >> all'";
            Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"GetSoftwareWithPkgUnderscoreInfo()", LoggingType.WTS);

            try
            {
                var result = dataSource.RunCommand(command, false);
                var resultOutput = result.Output;

                // Only the output string is checked here, not the whole result that the
                // per-command validator receives elsewhere.
                CommandHelper.ValidateResult(resultOutput);
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"Command {command} output :  {resultOutput}", LoggingType.WTS);
                return _softwareParser.ParseSoftwareFromPkgInfoForBsd(resultOutput);

            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Error, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
        }

        public List<LinuxSoftware> GetSoftwareWithEquery(IDataSource dataSource)
        {
            // Each line is the package name and ';', then the qlist -C -I entries joined by '='.
            // For example, entries a and b become 'a=b=' after tr, '=b=a' after rev, 'b=a' after
            // cut and 'a=b' after the second rev, giving 'pkg; a=b'.
            const string command = "equery -qC list | awk '{ print $1 }' | xargs -I{} sh -c 'echo {}\\; `qlist -C -I {} | tr '\\n' '=' | rev | cut -c2- | rev` >> all'"; // Removes last '=' to prevent missing last result
            Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"GetSoftwareWithEquery()", LoggingType.WTS);

            try
            {
                var result = dataSource.RunCommand(command, false);
                var resultOutput = result.Output;

                CommandHelper.ValidateResult(resultOutput);
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"Command {command} output :  {resultOutput}", LoggingType.WTS);
                // Gets the name-plus-entries lines built above; the '=' separator is the only
                // delimiter between a package's entries.
                return _softwareParser.ParseEquerySoftware(resultOutput);

            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Error, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
        }


        public List<LinuxSoftware> GetSoftwareWithPkgInfoIl(IDataSource dataSource)
        {
            // For each package listed by pkg_info -I '*', awk keeps the lines after the one whose
            // second and third fields are 'Required' and 'by:'. From each kept line it takes the
            // text after '--'. The results are joined with commas, the trailing comma is dropped
            // by the rev/cut/rev pair, and only the text before the first double quote is kept.
            // The 'name; requirers' line is then appended to the file all.
            const string command = "pkg_info -I '*' | awk '{ print $1 }' | xargs -I{} sh -c 'echo {}\\; `pkg_info -R -I {} | awk \\'$2 == \"Required\" && $3 == \"by:\" {flag=1; next}  flag\\' | awk -F -- '{print $2}' | tr '\\n' ',' | rev | cut -c2- | rev | cut -f1 -d\"\\\"\"` >> all'";
            Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"GetSoftwareWithPkgInfoIl()", LoggingType.WTS);

            try
            {

                var result = dataSource.RunCommand(command, false);

                _softwareValidator.ValidatePkgInfoIlCommand(result);
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"Command {command} output :  {result.Output}", LoggingType.WTS);

                // Uses the Solaris parser, unlike the pkg and pkg_info queries above, which share
                // the BSD parser.
                return _softwareParser.ParseSoftwareFromPkgInfoForSolaris(result.Output);
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Error, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
        }


        public List<LinuxSoftware> GetSoftwareWithLslpp(IDataSource dataSource)
        {
            // Lists installed filesets in lslpp's own column layout; there is no filtering in the
            // shell, so the parser receives every header and section line as printed.
            const string command = "lslpp -l";
            Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"GetSoftwareWithLslpp()", LoggingType.WTS);

            try
            {
                var result = dataSource.RunCommand(command, false);
                var resultOutput = result.Output;

                CommandHelper.ValidateResult(resultOutput);
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"Command {command} output :  {resultOutput}", LoggingType.WTS);

                return _softwareParser.ParseLslppSoftware(resultOutput);

            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Error, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
        }

        public List<LinuxSoftware> GetSoftwareWithSwlist(IDataSource dataSource)
        {
            // '-l fileset' asks swlist for fileset-level entries instead of its default product
            // level, so the parser works on fileset lines.
            const string command = "swlist -l fileset";
            Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"GetSoftwareWithSwlist()", LoggingType.WTS);

            try
            {
                var result = dataSource.RunCommand(command, false);
                var resultOutput = result.Output;

                CommandHelper.ValidateResult(resultOutput);
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"Command {command} output :  {resultOutput}", LoggingType.WTS);

                // Validation here also only checks the output string, so the exit status reported
                // in result is not looked at before parsing.
                return _softwareParser.ParseSwlistSoftware(resultOutput);

            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Error, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
        }

        public List<LinuxSoftware> GetSoftwareWithPacman(IDataSource dataSource)
        {
            // pacman -Q prints one 'name version' pair per installed package, and
            // ParsePacmanSoftware receives that text unchanged.
            const string command = "pacman -Q";
            Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"GetSoftwareWithPacman()", LoggingType.WTS);

            try
            {
                var result = dataSource.RunCommand(command, false);
                var resultOutput = result.Output;

                CommandHelper.ValidateResult(resultOutput);
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"Command {command} output :  {resultOutput}", LoggingType.WTS);

                return _softwareParser.ParsePacmanSoftware(resultOutput);

            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Error, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
        }

        public List<LinuxSoftware> GetSoftwareWithFlatpak(IDataSource dataSource)
        {
            // Unlike the snap query, no locale is set, so the text is whatever the host's
            // environment produces.
            const string command = "flatpak list";
            Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"GetSoftwareWithFlatpak()", LoggingType.WTS);

            try
            {
                var result = dataSource.RunCommand(command, false);
                var resultOutput = result.Output;

                CommandHelper.ValidateResult(resultOutput);
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"Command {command} output :  {resultOutput}", LoggingType.WTS);

                return _softwareParser.ParseFlatpakSoftware(resultOutput);

            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Error, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
        }

        public List<LinuxSoftware> GetSoftwareWithSnap(IDataSource dataSource)
        {
            // LC_ALL=C forces the C locale, so snap prints its column headers and notes
            // untranslated and the parser sees the same text on every host.
            const string command = "LC_ALL=C snap list";
            Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"GetSoftwareWithSnap()", LoggingType.WTS);

            try
            {
                var result = dataSource.RunCommand(command, false);

                // Snap is validated with the full result, like the dpkg and rpm queries, rather
                // than with CommandHelper.ValidateResult.
                _softwareValidator.ValidateSnapCommand(result);
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, $"Command {command} output :  {result.Output}", LoggingType.WTS);

                return _softwareParser.ParseSnapSoftware(result.Output);
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Trace, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.LinuxScanningCommand, LogLevel.Error, ex.GetInnermostExceptionMessage(), LoggingType.WTS);
                return new List<LinuxSoftware>();
            }
        }

        #endregion
    }
}
