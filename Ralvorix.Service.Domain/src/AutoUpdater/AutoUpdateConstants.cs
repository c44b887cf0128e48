/*
 * Collects the string constants the auto-update code uses: folder and file names, service and
 * implementation identifiers, a backup folder name and a file extension.
 */
namespace Ralvorix.Service.Domain.AutoUpdater;

public static class AutoUpdateConstants
{
    public const string UpdateFolderName = "update";
    public const string JsonFileName = "autoUpdateResult.json";

    public const string ServiceName = "RalvorixService";
    public const string ServiceClass = "RalvorixService.RalvorixService";
    /// <summary>
    /// This value is ServiceImplementationName plus ".dll", so a change to one should be matched in
    /// the other.
    /// </summary>
    public const string ServiceImplementationDll = "RalvorixService.Implementation.dll";
    public const string ServiceImplementationName = "RalvorixService.Implementation";
    public const string AppDomainDelegateName = "RalvorixService.AppDomainDelegate";
    public const string BackupFolderName = "old";
    public const string ToDeleteExtension = ".delete";
}
