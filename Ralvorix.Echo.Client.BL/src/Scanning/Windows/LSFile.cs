/*
 * Collects existence, version, size and timestamp details for each file named in the settings'
 * FileList, after expanding environment variables in each name.
 */
using Ralvorix.Echo.Client.BL.Scanning.Model;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Service.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Ralvorix.Echo.Client.BL.Scanning.Windows
{
    internal static class LSFile
    {
        public static List<ScanFileInfo> GetFiles(IConfigSettings registrySettings)
        {
            var scannedFilesInfo = new List<ScanFileInfo>();
            if (!(registrySettings.FileList.Count > 0))
            {
                return scannedFilesInfo;
            }

            // Each configured file yields one entry even when the file is absent: IsFound stays
            // false and the detail fields stay empty strings. An exception for one file is logged
            // and that file is left out, while the rest are still scanned.
            foreach (var scanFile in registrySettings.FileList)
            {
                try
                {
                    var isFound = false;
                    var fullPath = "";
                    var version = "";
                    var companyName = "";
                    var filesize = "";
                    var creationDate = "";
                    var lastAccessed = "";
                    var lastModified = "";

                    fullPath = Environment.ExpandEnvironmentVariables(scanFile.FileName);
                    if (File.Exists(fullPath))
                    {
                        isFound = true;
                        var fileVersionInfo = FileVersionInfo.GetVersionInfo(fullPath);
                        // FileVersion and CompanyName come from the file's version resource and
                        // may be null for files without one.
                        version = fileVersionInfo.FileVersion;
                        companyName = fileVersionInfo.CompanyName;
                        var fileInfo = new FileInfo(fullPath);
                        filesize = fileInfo.Length.ToString();
                        // FileInfo gives local times, written here as fourteen digits in year,
                        // month, day, hour, minute, second order.
                        creationDate = fileInfo.CreationTime.ToString("yyyyMMddHHmmss");
                        lastAccessed = fileInfo.LastAccessTime.ToString("yyyyMMddHHmmss");
                        lastModified = fileInfo.LastWriteTime.ToString("yyyyMMddHHmmss");
                    }

                    var scannedFileInfo = new ScanFileInfo
                    {
                        FullPath = fullPath,
                        IsFound = isFound,
                        Version = version,
                        CompanyName = companyName,
                        Filesize = filesize,
                        CreationDate = creationDate,
                        LastAccessed = lastAccessed,
                        LastModified = lastModified
                    };

                    scannedFilesInfo.Add(scannedFileInfo);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }

            return scannedFilesInfo;
        }
    }
}
