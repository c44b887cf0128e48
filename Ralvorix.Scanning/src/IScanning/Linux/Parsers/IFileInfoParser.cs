/*
 * Declares parsers that turn command result strings into file data: a whole LinuxFileInfo, folder
 * and executable name lists, an owner, a type, a size and two timestamps.
 */
using System.Collections.Generic;
using System;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface IFileInfoParser
    {
        LinuxFileInfo ParseFileInfoCommandResult(string commandResult);
        List<string> ParseFolders(string commandResult);
        List<string> ParseExecutables(string commandResult);
        string ParseFileOwnerCommandResult(string commandResult);
        string ParseFileTypeCommandResult(string commandResult);
        /// <summary>
        /// Like GetFileSize, it needs the file type alongside the result. Its int? return and the
        /// DateTime? returns below allow a missing value.
        /// </summary>
        int? ParseFileSizeCommandResult(string commandResult, string fileType);
        DateTime? ParseFileLastAccessedCommandResult(string commandResult);
        DateTime? ParseFileLastModifiedCommandResult(string commandResult);
    }
}
