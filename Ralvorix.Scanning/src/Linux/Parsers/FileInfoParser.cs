/*
 * Reads labelled lines (OWNER:, FILETYPE:, SIZE:, LASTACCESSED:, LASTMODIFIED:) into a file record
 * or into single values, and turns newline-separated path lists into folder or wildcard patterns.
 * Each value is its text with the label removed and then trimmed. Dates and sizes that fail to
 * parse become null, and size is skipped entirely when the type is "-". The single-value methods
 * run the same label removal over the whole output they are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.ELinq;

namespace Ralvorix.Scanning.Linux.Parsers
{
    public sealed class FileInfoParser : IFileInfoParser
    {
        public LinuxFileInfo ParseFileInfoCommandResult(string commandResult)
        {
            var lines = commandResult.Split('\n').ToList();
            // Blank lines are dropped before the label lookups below.
            lines.RemoveAll(e => e.IsNullOrWhiteSpace());

            return ParseFileInfoCommandResult(lines);
        }

        public List<string> ParseFolders(string commandResult)
        {
            // Trailing newlines are trimmed so no empty entry becomes a lone "/": "a\nb\n" gives
            // ["a/", "b/"]. Empty input still yields ["/"].
            commandResult = commandResult.TrimEnd('\n');
            return commandResult.Split('\n').Select(e => e + "/").ToList();
        }

        public List<string> ParseExecutables(string commandResult)
        {
            commandResult = commandResult.TrimEnd('\n');
            return commandResult.Split('\n').Select(c => c + "/*").ToList();
        }

        public string ParseFileOwnerCommandResult(string commandResult)
        {
            return ParseFileInfoCommandResultLine(commandResult, "OWNER:");
        }

        public string ParseFileTypeCommandResult(string commandResult)
        {
            // A "-" result passes through unchanged. An empty result means "regular file", and
            // anything else gets " file" appended, so "directory" becomes "directory file".
            string resultLine = ParseFileInfoCommandResultLine(commandResult, "FILETYPE:");
            if (resultLine == "-")
            {
                return resultLine;
            }

            if (resultLine.IsNullOrEmpty())
            {
                return "regular file";
            }

            return resultLine + " file";
        }

        public int? ParseFileSizeCommandResult(string commandResult, string fileType)
        {
            // When the type is "-", an empty string is parsed, which fails and gives null.
            // Otherwise "SIZE: 4096" gives 4096, and values above int.MaxValue give null.
            bool parsed = int.TryParse(fileType.ToLower() == "-" ? string.Empty : ParseFileInfoCommandResultLine(commandResult, "SIZE:"), out int result);

            if (parsed)
            {
                return result;
            }

            return null;
        }

        public DateTime? ParseFileLastAccessedCommandResult(string commandResult)
        {
            // DateTime.TryParse uses the current culture, so the accepted date layouts depend on
            // the machine's settings.
            bool parsed = DateTime.TryParse(ParseFileInfoCommandResultLine(commandResult, "LASTACCESSED:"), out DateTime result);

            if (parsed)
            {
                return result;
            }

            return null;
        }

        public DateTime? ParseFileLastModifiedCommandResult(string commandResult)
        {
            bool parsed = DateTime.TryParse(ParseFileInfoCommandResultLine(commandResult, "LASTMODIFIED:"), out DateTime result);

            if (parsed)
            {
                return result;
            }

            return null;
        }

        #region Private Methods

        private static LinuxFileInfo ParseFileInfoCommandResult(IReadOnlyCollection<string> lines)
        {
            // Every label line read here must be present, because a missing one yields null and is
            // passed to the helper as is. Only SIZE is not read when the type is "-".
            string owner = ParseFileInfoCommandResultLine(lines.FirstOrDefault(e => e.Contains("OWNER:")), "OWNER:");
            string type = ParseFileInfoCommandResultLine(lines.FirstOrDefault(e => e.Contains("FILETYPE:")), "FILETYPE:");
            string size = type.ToLower() == "-" ? string.Empty : ParseFileInfoCommandResultLine(lines.FirstOrDefault(e => e.Contains("SIZE:")), "SIZE:");
            string lastAccessed = ParseFileInfoCommandResultLine(lines.FirstOrDefault(e => e.Contains("LASTACCESSED:")), "LASTACCESSED:");
            string lastModified = ParseFileInfoCommandResultLine(lines.FirstOrDefault(e => e.Contains("LASTMODIFIED:")), "LASTMODIFIED:");
            
            // Found is true whenever parsing reaches this point, whatever values the fields hold.
            var result = new LinuxFileInfo
            {
                Owner = owner,
                Type = type,
                LastModified = DateTime.TryParse(lastModified, out DateTime lastMod) ? lastMod : (DateTime?) null,
                LastAccessed = DateTime.TryParse(lastAccessed, out DateTime lastAcc) ? lastAcc : (DateTime?) null,
                Size = int.TryParse(size, out int parsedSize) ? parsedSize : (int?) null,
                Found = true
            };

            return result;
        }

        private static string ParseFileInfoCommandResultLine(string line, string prefix)
        {
            // Replace removes the label wherever it occurs, not only at the start, so "OWNER:
            // root" gives "root".
            return line.Replace(prefix, string.Empty).Trim();
        }
        #endregion
    }
}
