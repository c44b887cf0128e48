/*
 * Collects filesystem metadata for a set of paths by asking a command interface to query a data
 * source, and times the whole pass as one scan section. The public method runs the private
 * per-path loop inside a chronometer, then records the section as scanned with its elapsed
 * seconds. Paths that exist get owner, type, size and access and modification times, while absent
 * paths get a not-found entry.
 */
using System;
using System.Collections.Generic;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    public class FileInfoOrchestrator : IFileInfoOrchestrator
    {
        private readonly IFileInfoCommands _fileInfoCommands;

        public FileInfoOrchestrator(IFileInfoCommands fileInfoCommands)
        {
            // A null command object fails here with ArgumentNullException, so the later calls need
            // no checks.
            _fileInfoCommands = fileInfoCommands ?? throw new ArgumentNullException(nameof(fileInfoCommands));
        }

        public List<LinuxFileInfo> GetFileInfo(IDataSource dataSource, IEnumerable<string> fileScanningPaths,
            List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.GettingFileInfo, LogLevel.Verbose, "Getting file information...",
                LoggingType.MinimalFile);

            // The section record is created before the scan and is filled with the scanned flag
            // and elapsed time afterwards.
            var sectionInfo = new LinuxSectionInfo(LinuxSection.FileInfo, WaitTimeType.ToFileInfo);

            var chrono = new ExecutionChronometer();
            // The lambda calls the private overload, and its list comes back through the
            // chronometer as the result.
            var result = chrono.MeasureExecutionDuration(() => GetFileInfo(dataSource, fileScanningPaths));

            sectionInfo.SectionScanned = true;
            sectionInfo.SectionScanTime = chrono.GetElapsedTimeInSeconds();
            // A null list is accepted: the timing is then dropped, but the file data is still
            // returned.
            sectionInfos?.Add(sectionInfo);

            return result;
        }

        private List<LinuxFileInfo> GetFileInfo(IDataSource dataSource, IEnumerable<string> fileScanningPaths)
        {
            var fileInfos = new List<LinuxFileInfo>();

            foreach (var filePath in fileScanningPaths)
            {
                Logger.LogSection(LogSection.GettingFileInfo, LogLevel.Verbose, $"Getting file information for: {filePath}",
                    LoggingType.MinimalFile);
                // Metadata is queried only after the existence check succeeds.
                if (_fileInfoCommands.DoesPathExist(dataSource, filePath))
                {
                    var fileInfo = new LinuxFileInfo();
                    fileInfo.FilePath = filePath;
                    fileInfo.Owner = _fileInfoCommands.GetFileOwner(dataSource, filePath);
                    fileInfo.Type = _fileInfoCommands.GetFileType(dataSource, filePath);
                    // The type is read first because the size query takes it as an input.
                    fileInfo.Size = _fileInfoCommands.GetFileSize(dataSource, filePath, fileInfo.Type);
                    fileInfo.LastAccessed = _fileInfoCommands.GetFileLastAccessed(dataSource, filePath);
                    fileInfo.LastModified = _fileInfoCommands.GetFileLastModified(dataSource, filePath);
                    fileInfo.Found = true;

                    if (fileInfo == null || string.IsNullOrEmpty(fileInfo.FilePath))
                    {
                        continue;
                    }

                    fileInfos.Add(fileInfo);
                }
                else
                {
                    // A missing path still produces an entry with Found false, so callers can tell
                    // which requested paths were absent.
                    fileInfos.Add(new LinuxFileInfo
                    {
                        Found = false,
                        FilePath = filePath
                    });
                }
            }

            // Entries keep the order of the input enumeration.
            return fileInfos;
        }
    }
}
