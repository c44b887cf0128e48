/*
 * Declares file and directory queries against a data source. They return a whole LinuxFileInfo, or
 * its owner, type, size and timestamps one at a time, along with folder and executable listings,
 * file content and two existence checks. The size query depends on the type query.
 */
using System.Collections.Generic;
using System;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface IFileInfoCommands
    {
        LinuxFileInfo GetFileInfo(IDataSource dataSource, string filePath);
        string GetFileOwner(IDataSource dataSource, string filePath);
        string GetFileType(IDataSource dataSource, string filePath);
        /// <summary>
        /// The caller passes the file type, so it needs that string before asking for the size.
        /// GetFileType returns one. The int? return allows a missing size.
        /// </summary>
        int? GetFileSize(IDataSource dataSource, string filePath, string fileType);
        DateTime? GetFileLastAccessed(IDataSource dataSource, string filePath);
        DateTime? GetFileLastModified(IDataSource dataSource, string filePath);
        List<string> GetFolders(IDataSource dataSource, string path);
        List<string> GetExecutables(IDataSource dataSource, string path);
        /// <summary>
        /// A separate executable listing for AIX with the same signature as GetExecutables.
        /// </summary>
        List<string> GetExecutablesInAIX(IDataSource dataSource, string path);
        string GetFileContent(IDataSource dataSource, string path);
        bool IsFileIsAvailable(IDataSource dataSource, string filePath);
        bool DoesPathExist(IDataSource dataSource, string path);
    }
}
