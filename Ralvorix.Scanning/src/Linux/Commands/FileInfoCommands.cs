/*
 * Runs stat, find, cat and cd through an IDataSource to read metadata, folder listings,
 * executables and content of files on a remote Unix-like host, then hands the raw output to
 * IFileInfoParser. Every public method follows one shape: it builds a shell command, passes each
 * path through QuoteForShell, runs the command, logs the output, checks it with
 * IFileInfoCommandsValidator or CommandHelper.ValidateResult, then parses it. No failure escapes
 * these methods. A LinuxException is logged at Verbose and any other exception at Error, and each
 * method then returns its own fallback value. No state is kept between calls apart from the two
 * injected collaborators.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Scanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Exceptions;

namespace Ralvorix.Scanning.Linux.Commands
{
    public sealed class FileInfoCommands : IFileInfoCommands
    {
        private readonly IFileInfoParser _fileInfoParser;
        private readonly IFileInfoCommandsValidator _fileInfoCommandsValidator;

        /// <summary>
        /// Both collaborators are required, so a null argument throws ArgumentNullException here
        /// instead of failing later on first use.
        /// </summary>
        public FileInfoCommands(IFileInfoParser fileInfoParser, IFileInfoCommandsValidator fileInfoCommandsValidator)
        {
            _fileInfoParser = fileInfoParser ?? throw new ArgumentNullException(nameof(fileInfoParser));
            _fileInfoCommandsValidator = fileInfoCommandsValidator ?? throw new ArgumentNullException(nameof(fileInfoCommandsValidator));
        }        

        /// <summary>
        /// Gets owner, type, size and both timestamps with one RunCommand call instead of five.
        /// FilePath on the result is set from the argument, not from stat output.
        /// </summary>
        public LinuxFileInfo GetFileInfo(IDataSource dataSource, string filePath)
        {
            Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, "GetFileInfo start...");
            try
            {
                // In these formats %U is the owner's user name, %F the file type text, %s the size
                // in bytes, %x the last access time and %y the last modification time. Each line
                // is tagged with a key so the parser can tell the values apart in the combined
                // output.
                var fileOwnerCommand = $"stat -c 'file_owner\\=%U'" + $" {QuoteForShell(filePath)}\n";
                var fileTypeCommand = $"stat -c 'file_type\\=%F'" + $" {QuoteForShell(filePath)}\n";
                var fileSizeCommand = $"stat -c 'file_size\\=%s'" + $" {QuoteForShell(filePath)}\n";
                var fileLastAccessedCommand = $"stat -c 'file_last_accessed\\=%x'" + $" {QuoteForShell(filePath)}\n";
                var fileLastModifiedCommand = $"stat -c 'file_last_modified\\=%y'" + $" {QuoteForShell(filePath)}\n";
                // The commands run in this order, last-modified first. Each one ends in a newline,
                // so the host runs them as separate commands and each prints its own line.
                var command = fileLastModifiedCommand + fileOwnerCommand + fileTypeCommand + fileSizeCommand + fileLastAccessedCommand;

                var commandResult = dataSource.RunCommand(command);

                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, $"{command}{Environment.NewLine}Result: {commandResult.Output}");

                // Validation comes before parsing, so a failed stat turns into an exception and
                // takes one of the catch paths below instead of being parsed.
                _fileInfoCommandsValidator.ValidateGetFileInfoCommand(commandResult);

                var fileInfo = _fileInfoParser.ParseFileInfoCommandResult(commandResult.Output);
                fileInfo.FilePath = filePath;

                return fileInfo;
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                // A LinuxException yields an otherwise empty LinuxFileInfo that carries only the
                // path, while any other exception yields null, so callers can tell the two cases
                // apart.
                return new LinuxFileInfo() { FilePath = filePath};
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Error, e.GetInnermostExceptionMessage());
                return null;
            }
        }

        public string GetFileOwner(IDataSource dataSource, string filePath)
        {
            Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, "GetFileOwner start...");
            try
            {
                // For the path data/a.txt the shell receives stat -c 'OWNER:%U' 'data/a.txt',
                // which prints one OWNER: line for the parser.
                var command = $"stat -c 'OWNER:%U'" + $" {QuoteForShell(filePath)}";

                var commandResult = dataSource.RunCommand(command);

                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, $"{command}{Environment.NewLine}Result: {commandResult.Output}");

                // All five single-field getters reuse the ValidateGetFileInfoCommand check that
                // GetFileInfo uses for the combined command.
                _fileInfoCommandsValidator.ValidateGetFileInfoCommand(commandResult);
                return _fileInfoParser.ParseFileOwnerCommandResult(commandResult.Output);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Error, e.GetInnermostExceptionMessage());
                return null;
            }
        }

        public string GetFileType(IDataSource dataSource, string filePath)
        {
            Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, "GetFileType start...");
            try
            {
                var command = $"stat -c 'FILETYPE:%F'" + $" {QuoteForShell(filePath)}";
                var commandResult = dataSource.RunCommand(command);

                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, $"{command}{Environment.NewLine}Result: {commandResult.Output}");

                _fileInfoCommandsValidator.ValidateGetFileInfoCommand(commandResult);
                return _fileInfoParser.ParseFileTypeCommandResult(commandResult.Output);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                // In this getter alone a LinuxException returns the string unknown, while other
                // exceptions return null.
                return "unknown";
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Error, e.GetInnermostExceptionMessage());
                return null;
            }
        }

        /// <summary>
        /// fileType plays no part in the command. It is only forwarded to the parser together with
        /// the stat output.
        /// </summary>
        public int? GetFileSize(IDataSource dataSource, string filePath, string fileType)
        {
            Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, "GetFileSize start...");
            try
            {
                var command = $"stat -c 'SIZE:%s'" + $" {QuoteForShell(filePath)}";
                var commandResult = dataSource.RunCommand(command);

                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, $"{command}{Environment.NewLine}Result: {commandResult.Output}");

                _fileInfoCommandsValidator.ValidateGetFileInfoCommand(commandResult);
                return _fileInfoParser.ParseFileSizeCommandResult(commandResult.Output, fileType);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Error, e.GetInnermostExceptionMessage());
                return null;
            }
        }

        public DateTime? GetFileLastAccessed(IDataSource dataSource, string filePath)
        {
            Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, "GetFileLastAccessed start...");
            try
            {
                // %x prints the last access time as text, and the parser turns it into a DateTime.
                // Any failure gives null.
                var command = $"stat -c 'LASTACCESSED:%x'" + $" {QuoteForShell(filePath)}";
                var commandResult = dataSource.RunCommand(command);
                
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, $"{command}{Environment.NewLine}Result: {commandResult.Output}");

                _fileInfoCommandsValidator.ValidateGetFileInfoCommand(commandResult);
                return _fileInfoParser.ParseFileLastAccessedCommandResult(commandResult.Output);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Error, e.GetInnermostExceptionMessage());
                return null;
            }
        }

        public DateTime? GetFileLastModified(IDataSource dataSource, string filePath)
        {
            Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, "GetFileLastModified start...");
            try
            {
                // %y prints the last modification time and is handled the same way as the access
                // time above.
                var command = $"stat -c 'LASTMODIFIED:%y'" + $" {QuoteForShell(filePath)}";
                var commandResult = dataSource.RunCommand(command);

                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, $"{command}{Environment.NewLine}Result: {commandResult.Output}");

                _fileInfoCommandsValidator.ValidateGetFileInfoCommand(commandResult);
                return _fileInfoParser.ParseFileLastModifiedCommandResult(commandResult.Output);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Error, e.GetInnermostExceptionMessage());
                return null;
            }            
        }

        /// <summary>
        /// Lists the direct subfolders of path. Both catch blocks fall through to the final return,
        /// so any exception gives an empty list, never null.
        /// </summary>
        public List<string> GetFolders(IDataSource dataSource, string path)
        {
            Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, "GetFolders start...");
            try
            {
                // The cd runs first so that "$PWD", which the shell expands after the cd, makes
                // find print absolute paths. -mindepth 1 leaves out the folder itself and
                // -maxdepth 1 stops at direct children, so for /var the output holds lines such as
                // /var/log.
                var command = $"cd {QuoteForShell(path)} && find \"$PWD\" -mindepth 1 -maxdepth 1 -type d";
                var commandResult = dataSource.RunCommand(command);

                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, $"Result: {commandResult.Output}");

                _fileInfoCommandsValidator.ValidateGetFoldersCommand(commandResult);
                
                return _fileInfoParser.ParseFolders(commandResult.Output);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, e.GetInnermostExceptionMessage());
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Error, e.GetInnermostExceptionMessage());
            }

            return new List<string>();
        }

        /// <summary>
        /// Passes the regular files directly inside path, each with its octal permission bits, to
        /// ParseExecutables, and returns an empty list on failure.
        /// </summary>
        public List<string> GetExecutables(IDataSource dataSource, string path)
        {
            Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, "GetExecutables start...");
            try
            {
                // The doubled braces in the interpolated string become {} for find -exec. %n
                // prints the name as find passed it and %a prints the octal mode, so lines look
                // like ./run.sh 755.
                var command = $"cd {QuoteForShell(path)} && find . -maxdepth 1 -type f -exec stat --format=\"%n %a\" \"{{}}\" \";\"";
                var commandResult = dataSource.RunCommand(command).Output;

                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, $"Result: {commandResult}");

                // Here validation works on the output string through CommandHelper instead of the
                // injected validator.
                CommandHelper.ValidateResult(commandResult);

                return _fileInfoParser.ParseExecutables(commandResult);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, e.GetInnermostExceptionMessage());
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Error, e.GetInnermostExceptionMessage());
            }

            return new List<string>();
        }

        public List<string> GetExecutablesInAIX(IDataSource dataSource, string path)
        {
            Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, "GetExecutables start...");
            try
            {
                // Same as GetExecutables except that stat -c uses %A, which prints symbolic
                // permissions and gives lines like ./run.sh -rwxr-xr-x. The same ParseExecutables
                // method receives this format.
                var command = $"cd {QuoteForShell(path)} && find . -maxdepth 1 -type f -exec stat -c \"%n %A\" \"{{}}\" \";\"";
                var commandResult = dataSource.RunCommand(command).Output;

                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, $"Result: {commandResult}");

                CommandHelper.ValidateResult(commandResult);

                return _fileInfoParser.ParseExecutables(commandResult);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, e.GetInnermostExceptionMessage());
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Error, e.GetInnermostExceptionMessage());
            }

            return new List<string>();
        }

        /// <summary>
        /// Returns the raw output of cat for path. result stays null when RunCommand throws before
        /// it is assigned.
        /// </summary>
        public string GetFileContent(IDataSource dataSource, string path)
        {
            Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, "GetFileContent start...");
            string result = null;
            try
            {
                result = dataSource.RunCommand("cat " + QuoteForShell(path)).Output;

                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, $"Result: {result}");

                CommandHelper.ValidateResult(result);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, e.GetInnermostExceptionMessage());
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Error, e.GetInnermostExceptionMessage());
            }

            return result;
        }

        /// <summary>
        /// Reads the whole file with cat and returns true only when neither RunCommand nor
        /// ValidateIsFileAvailable throws. The content itself is discarded.
        /// </summary>
        public bool IsFileIsAvailable(IDataSource dataSource, string filePath)
        {
            Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, "GetFileContent start...");
            try
            {
                var commandResult = dataSource.RunCommand($"cat {QuoteForShell(filePath)}");

                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, $"Result: {commandResult.Output}");

                _fileInfoCommandsValidator.ValidateIsFileAvailable(commandResult);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                return false;
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Error, e.GetInnermostExceptionMessage());
                return false;
            }

            return true;
        }

        public bool DoesPathExist(IDataSource dataSource, string path)
        {
            Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, "DoesPathExist start...");
            try
            {
                // echo runs only when cd succeeds, so an enterable folder gives exactly 0 once
                // Trim removes the newline. A failed cd prints nothing from echo, so the
                // comparison fails. A path to a regular file also gives false, because cd cannot
                // enter it.
                var commandResult = dataSource.RunCommand("cd " + QuoteForShell(path) + " && echo $?");

                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, $"Result: {commandResult.Output}");

                return commandResult.Output.Trim() == "0";
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                return false;
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Error, e.GetInnermostExceptionMessage());
                return false;
            }
        }

        /// <summary>
        /// Wraps the value in single quotes, inside which the shell treats every character
        /// literally, and turns each embedded quote into '\'' (close the quote, add an escaped
        /// quote, reopen). For it's.log the result is 'it'\''s.log'. Null becomes the empty quoted
        /// string ''.
        /// </summary>
        private static string QuoteForShell(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "'\\''") + "'";
        }
    }
}
