using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Domain.Softwares;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.ELinq;
using Ralvorix.Service.Utilities.Ini;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    /// <summary>
    /// Orchestrator for software-related operations.
    /// </summary>
    public sealed class SoftwareOrchestrator : ISoftwareOrchestrator
    {
        private readonly ISoftwareCommands _softwareCommands;
        private readonly IFileInfoCommands _fileInfoCommands;

        public SoftwareOrchestrator(ISoftwareCommands softwareCommands, IFileInfoCommands fileInfoCommands)
        {
            _softwareCommands = softwareCommands;
            _fileInfoCommands = fileInfoCommands;
        }

        /// <summary>
        /// Records one software section entry that covers packages, Flatpak, Snap and the folder
        /// scans together.
        /// </summary>
        public List<LinuxSoftware> GetSoftwareInfo(IDataSource dataSource, bool isSolaris, bool isAix, LinuxScanResult linuxScanResult, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.UNIXScanner, LogLevel.Information, "Software");

            var lSectionInfo = new LinuxSectionInfo(LinuxSection.SoftwareInfo, WaitTimeType.UnixSoftware);
            var chrono = new ExecutionChronometer();
            var software = chrono.MeasureExecutionDuration(() =>
                GetSoftware(dataSource, isSolaris, isAix, linuxScanResult));
            lSectionInfo.SectionScanned = true;
            lSectionInfo.SectionScanTime = chrono.GetElapsedTimeInSeconds();
            sectionInfos?.Add(lSectionInfo);

            return software;
        }

        /// <summary>
        /// Identify the type of software, and scan information based on that.
        /// </summary>
        /// <param name="linuxScanResult">Partially filled scan result.</param>
        /// <returns>All the software in an agent</returns>
        public List<LinuxSoftware> GetSoftware(IDataSource dataSource, bool isSolaris, bool isAix, LinuxScanResult linuxScanResult)
        {
            // A missing scan result or system info gives an empty kernel name, which turns the
            // find-based executable listing off.
            var kernelName = linuxScanResult?.System?.KernelName ?? string.Empty;

            // Case-insensitive substring match. Any kernel name containing "aix" or "linux"
            // selects the find-based listing for all folder scans.
            var shouldTestSoftwaresWithLinuxFind = kernelName.IndexOf("aix", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                                                   kernelName.IndexOf("linux", System.StringComparison.OrdinalIgnoreCase) >= 0;
            var softwareList = new List<LinuxSoftware>();
            // Results from every source are concatenated without removing duplicates. A program
            // found both as a package and in /usr/bin appears twice.
            softwareList.AddRange(GetPackageSoftware(dataSource, isSolaris, isAix));
            // Flatpak and Snap are never queried on AIX.
            if (!isAix)
            {
                softwareList.AddRange(GetFlatpakSoftware(dataSource));
                softwareList.AddRange(GetAllSnapSoftware(dataSource));
            }
            softwareList.AddRange(GetAllSoftwareFolderBased(dataSource, shouldTestSoftwaresWithLinuxFind));

            return softwareList;
        }
        public List<LinuxSoftware> GetFlatpakSoftware(IDataSource dataSource)
        {
            return _softwareCommands.GetSoftwareWithFlatpak(dataSource);
        }

        public List<LinuxSoftware> GetPackageSoftware(IDataSource dataSource, bool isSolaris, bool isAix)
        {
            if (isAix)
            {
                // Unlike the other branches, AIX merges lslpp and rpm instead of stopping at the
                // first hit. Null results are replaced by empty lists so the count and AddRange
                // cannot fail.
                var aixPackages = _softwareCommands.GetSoftwareWithLslpp(dataSource) ?? new List<LinuxSoftware>();
                var rpmPackages = _softwareCommands.GetSoftwareWithRpm(dataSource) ?? new List<LinuxSoftware>();

                Logger.LogSection(LogSection.UNIXScanner, LogLevel.Information, $"Found {aixPackages.Count} packages using lstpp, and {rpmPackages.Count} using rpm");
                aixPackages.AddRange(rpmPackages);

                // An empty result is only logged as a warning, and the empty list is still
                // returned.
                if (aixPackages.Count == 0)
                {
                    Logger.LogSection(LogSection.UNIXScanner, LogLevel.Warning, "The system has no AIX installed packages.");
                }
                return aixPackages;
            }

            if (isSolaris)
            {
                // Solaris returns the pkginfo result directly, without the null guard used on the
                // other branches.
                return _softwareCommands.GetSoftwareWithPkgInfoIl(dataSource);
            }

            // The package managers are tried in a fixed order, and the first non-empty list is
            // returned. dpkg-query comes before dpkg, and rpm before the BSD-style pkg commands. A
            // system with several managers reports only the first one found.
            var packages = _softwareCommands.GetSoftwareWithDpkgQuery(dataSource);
            if (!packages.IsNullOrEmpty())
            {
                return packages;
            }

            packages = _softwareCommands.GetSoftwareWithDpkg(dataSource);
            if (!packages.IsNullOrEmpty())
            {
                return packages;
            }

            packages = _softwareCommands.GetSoftwareWithRpm(dataSource);
            if (!packages.IsNullOrEmpty())
            {
                return packages;
            }

            packages = _softwareCommands.GetSoftwareWithPkgSpaceInfo(dataSource);
            if (!packages.IsNullOrEmpty())
            {
                return packages;
            }

            packages = _softwareCommands.GetSoftwareWithPkgUnderscoreInfo(dataSource);
            if (!packages.IsNullOrEmpty())
            {
                return packages;
            }

            packages = _softwareCommands.GetSoftwareWithEquery(dataSource);
            if (!packages.IsNullOrEmpty())
            {
                return packages;
            }

            packages = _softwareCommands.GetSoftwareWithLslpp(dataSource);
            if (!packages.IsNullOrEmpty())
            {
                return packages;
            }

            packages = _softwareCommands.GetSoftwareWithSwlist(dataSource);
            if (!packages.IsNullOrEmpty())
            {
                return packages;
            }

            packages = _softwareCommands.GetSoftwareWithPacman(dataSource);
            if (!packages.IsNullOrEmpty())
            {
                return packages;
            }

            // Every source came back empty or null. Null is turned into an empty list so that
            // GetSoftware can call AddRange on it.
            return packages ?? new List<LinuxSoftware>();
        }

        private IEnumerable<LinuxSoftware> GetAllSoftwareFolderBased(IDataSource dataSource, bool unixFindExecutableExists)
        {
            var software = new List<LinuxSoftware>();

            var ignoredFolders = new List<string> { "backup" };
            // /opt and /usr/local are searched recursively for software folders. /usr/sbin and
            // /usr/bin are not searched recursively; each executable in them becomes its own
            // entry.
            software.AddRange(DetectSoftwareBasedOnFolderContent(dataSource, "/opt", foldersToIgnore: ignoredFolders, withUnixFind: unixFindExecutableExists));

            var ignoredFolders2 = new List<string> { "backup", "bitrock", "PowerMonitor", "tmp", "monitor", "network", "inventory", "license", "packages", "PowerMonitor", "eclipse", "etc" };
            software.AddRange(DetectSoftwareBasedOnFolderContent(dataSource, "/usr/local", foldersToIgnore: ignoredFolders2, withUnixFind: unixFindExecutableExists));

            software.AddRange(DetectSoftwareBasedOnExecutable(dataSource, "/usr/sbin", unixFindExecutableExists));
            software.AddRange(DetectSoftwareBasedOnExecutable(dataSource, "/usr/bin", unixFindExecutableExists));

            return software;
        }

        /// <summary>
        /// Based all executables in the given directory, deduce what software(s) could exist at the path.
        /// </summary>
        /// <param name="dataSource">The datasource for executing commands.</param>
        /// <param name="path">The path at which the software is thought to be installed.</param>
        /// <param name="withUnixFind">Execute the command with unix find command, used in more restricted environments.</param>
        /// <returns>All software discovered by folder content.</returns>

        public IEnumerable<LinuxSoftware> DetectSoftwareBasedOnExecutable(IDataSource dataSource, string path, bool withUnixFind = false)
        {
            var results = new List<LinuxSoftware>();

            // A null path becomes an empty string for the command, but the null value is still
            // stored in Path.
            var executableList = withUnixFind
                ? _fileInfoCommands.GetExecutablesInAIX(dataSource, path ?? string.Empty)
                : _fileInfoCommands.GetExecutables(dataSource, path ?? string.Empty);
            foreach (string executable in executableList)
            {
                results.Add(new LinuxSoftware()
                {
                    Type = LinuxSoftwareType.Other,
                    Path = path,
                    SoftwareUni = new SoftwareUni()
                    {
                        SoftwareName = executable
                    }
                });
            }
            return results;
        }

        /// <summary>
        /// Based on the folder name and content, deduce what software(s) could exist at the path. If the folder matches the structure of a software location,
        /// check known folders in that location as well.
        /// </summary>
        /// <param name="dataSource">The datasource for executing commands.</param>
        /// <param name="path">The path at which the software is thought to be installed.</param>
        /// <param name="foldersToIgnore">The subdirectories that should be ignored (e.g They contain patches for the software)</param>
        /// <param name="recursionDepth">The current depth of the folder recursion.</param>
        /// <param name="withUnixFind">Execute the command with unix find command, used in more restricted environments.</param>
        /// <returns>All software discovered by folder content.</returns>
        public IEnumerable<LinuxSoftware> DetectSoftwareBasedOnFolderContent(IDataSource dataSource, string path, List<string> foldersToIgnore,
            int recursionDepth = 0, bool withUnixFind = false)
        {
            // The recursion is capped at depth 2 below the starting folder. From /opt, this
            // reaches at most /opt/a/b/c, and anything deeper is silently skipped.
            if (recursionDepth > 2)
            {
                return new List<LinuxSoftware>();
            }

            var software = new List<LinuxSoftware>();
            var subPaths = _fileInfoCommands.GetFolders(dataSource, path);
            // Subfolders named backup or current mark their parent as software when they contain
            // executables. They are also never searched on their own.
            var foldersIndicatingSoftware = new List<string> { "backup", "current" };

            var folderIsSoftware = IsFolderSoftware(dataSource, path, subPaths, foldersToIgnore, foldersIndicatingSoftware, withUnixFind);

            // /opt and /usr/local are never reported as software themselves, even when they hold
            // executables; they are always searched further.
            var optPath = path.Equals("/opt");
            var usrLocalPath = path.Equals("/usr/local");

            if (folderIsSoftware && !optPath && !usrLocalPath)
            {
                // The software name is the last path segment, for example "app" for
                // /opt/vendor/app.
                string software_name = path.Split('/').Last();

                // A folder named lsagent, in any letter case, is read from its general.ini file
                // instead of being reported only by its folder name.
                if (string.Equals(software_name, "lsagent", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    software.Add(ScanLsAgent(dataSource, path));
                }
                else
                {
                    software.Add(new LinuxSoftware()
                    {
                        Type = LinuxSoftwareType.Other,
                        Path = path,
                        SoftwareUni = new SoftwareUni()
                        {
                            SoftwareName = software_name
                        }
                    });
                }
            }
            else //recursion part for folders like //opt
            {
                foreach (string subPath in subPaths.Where(subPath => !foldersIndicatingSoftware.Contains(subPath)))
                {
                    var pathToTest = path + "/" + subPath;

                    // The ignore check compares both the bare folder name and the full path such as
                    // /opt/x, built here as path plus "/" plus the name.
                    if (!foldersToIgnore.Contains(subPath) && !foldersToIgnore.Contains(pathToTest))
                    {
                        software.AddRange(DetectSoftwareBasedOnFolderContent(dataSource, pathToTest, foldersToIgnore, recursionDepth + 1, withUnixFind));
                    }
                }
            }

            return software;
        }

        /// <summary>
        /// Check if the folder is a software folder, by looking at the structure:
        /// - If the folder contains a subdirectory indicating software that contains executables, OR
        /// - If the folder itself contains executables
        /// </summary>
        /// <param name="dataSource">The datasource for executing commands.</param>
        /// <param name="path">The path at which the software is thought to be installed.</param>
        /// <param name="subPaths">The subdirectories contained in path.</param>
        /// <param name="foldersToIgnore">The subdirectories in path that should be ignored (e.g They contain patches for the software)</param>
        /// <param name="foldersIndicatingSoftware">The subdirectories in path that indicate the folder is a software folder.</param>
        /// <param name="withUnixFind">Specify weather to use unix find command, used in Aix, for example unix find executables in/opt directory</param>
        /// <returns>Weather the folder contains software.</returns>
        public bool IsFolderSoftware(IDataSource dataSource, string path, List<string> subPaths, List<string> foldersToIgnore,
            List<string> foldersIndicatingSoftware, bool withUnixFind = false)
        {
            // Runs up to one executable listing for each marker folder, plus one more for the
            // folder itself. Each call is a remote command, so the order and the early break keep
            // the scan cost down.
            bool folderIsSoftware = false;

            foreach (string folder in foldersIndicatingSoftware)
            {
                var updatedPath = path + "/" + folder;
                if (subPaths.Contains(folder) && !foldersToIgnore.Contains(updatedPath))
                {
                    var executables = withUnixFind
                        ? _fileInfoCommands.GetExecutablesInAIX(dataSource, updatedPath)
                        : _fileInfoCommands.GetExecutables(dataSource, updatedPath);

                    if (executables.Count > 0)
                    {
                        folderIsSoftware = true; //break as soon as a 'software folder' with executables is found.
                        break;
                    }
                }
            }

            if (!folderIsSoftware)
            {
                var executables = withUnixFind
                    ? _fileInfoCommands.GetExecutablesInAIX(dataSource, path)
                    : _fileInfoCommands.GetExecutables(dataSource, path);

                // Counts executables directly in path. Executables deeper down are found only
                // through the marker folders above or through recursion.
                if (executables.Count > 0) //path/file only
                {
                    folderIsSoftware = true;
                }
            }
            return folderIsSoftware;
        }
        public LinuxSoftware ScanLsAgent(IDataSource dataSource, string path)
        {
            // The version comes from the "version" key of the agent's .config/general.ini file.
            // Whatever the reader returns for a missing file or key is stored unchanged.
            var lsConfigurationIni = new IniReader(_fileInfoCommands.GetFileContent(dataSource, path + "/.config/general.ini"));

            var lsAgent = new LinuxSoftware()
            {
                Type = LinuxSoftwareType.Other,
                Version = lsConfigurationIni.GetValue("version"),
                Path = path,
                SoftwareUni = new SoftwareUni()
                {
                    SoftwareName = "Ralvorix Unix Agent",
                    SoftwarePublisher = "www.ralvorix.com"
                }
            };

            return lsAgent;
        }

        private IEnumerable<LinuxSoftware> GetAllSnapSoftware(IDataSource dataSource)
        {
            return _softwareCommands.GetSoftwareWithSnap(dataSource);
        }
    }
}
