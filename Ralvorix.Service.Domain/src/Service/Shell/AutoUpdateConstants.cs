/*
 * Holds fixed names for auto-update work: an update folder, a result JSON file, service
 * identifiers, an implementation DLL, a backup folder and a deletion-marking extension.
 */
namespace Service.Shell
{
    public class AutoUpdateConstants
    {
        public const string UpdateFolderName = "update";
        public const string JsonFileName = "autoUpdateResult.json";

        public const string ServiceName = "RalvorixService";
        public const string ServiceClass = "RalvorixService.RalvorixService";
        public const string ServiceImplementationDll = "RalvorixService.Implementation.dll";
        public const string BackupFolderName = "old";
        
        public const string ToDeleteExtension = ".delete";
    }
}
