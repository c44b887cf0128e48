/*
 * Declares software discovery at several levels: an entry point with section info, GetSoftware,
 * the flatpak and package readers, and file-system detection by executable or by folder content.
 * The detection members return IEnumerable rather than List. ScanLsAgent returns a single
 * LinuxSoftware for one path.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface ISoftwareOrchestrator
    {
        List<LinuxSoftware> GetSoftwareInfo(IDataSource dataSource, bool isSolaris, bool isAix, LinuxScanResult linuxScanResult, List<LinuxSectionInfo> sectionInfos);
        List<LinuxSoftware> GetSoftware(IDataSource dataSource, bool isSolaris, bool isAix, LinuxScanResult linuxScanResult);
        List<LinuxSoftware> GetFlatpakSoftware(IDataSource dataSource);
        List<LinuxSoftware> GetPackageSoftware(IDataSource dataSource, bool isSolaris, bool isAix);
        /// <summary>
        /// withUnixFind defaults to false here and in the two members below.
        /// </summary>
        IEnumerable<LinuxSoftware> DetectSoftwareBasedOnExecutable(IDataSource dataSource, string path, bool withUnixFind = false);
        /// <summary>
        /// recursionDepth defaults to 0, so an omitted depth starts the search at 0.
        /// foldersToIgnore must always be supplied.
        /// </summary>
        IEnumerable<LinuxSoftware> DetectSoftwareBasedOnFolderContent(IDataSource dataSource, string path, List<string> foldersToIgnore, int recursionDepth = 0, bool withUnixFind = false);
        /// <summary>
        /// Takes the folder's subpaths and two name lists, folders to ignore and folders that
        /// indicate software, and returns a bool.
        /// </summary>
        bool IsFolderSoftware(IDataSource dataSource, string path, List<string> subPaths, List<string> foldersToIgnore, List<string> foldersIndicatingSoftware, bool withUnixFind = false);
        LinuxSoftware ScanLsAgent(IDataSource dataSource, string path);
    }
}
