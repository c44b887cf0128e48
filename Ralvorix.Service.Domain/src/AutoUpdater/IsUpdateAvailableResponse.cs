/*
 * Answers an update query with a version, download URL, hash and description. Its numeric and
 * boolean fields are nullable, so an absent value stays null instead of zero or false.
 */
namespace Ralvorix.Service.Domain.AutoUpdater
{
    public class IsUpdateAvailableResponse : AutoUpdateApiResponse
    {
        public string VersionToUpdateTo { get; set; }
        public string DownloadUrl { get; set; }
        public string FileHash { get; set; }
        public int? Severity { get; set; }
        public bool? ResultOk { get; set; }
        public int? SpaceRequiredMb { get; set; }
        public bool? UpdateAvailable { get; set; }
        public string Description { get; set; }
        public bool? IsManualInstallationRequired { get; set; }
    }
}
