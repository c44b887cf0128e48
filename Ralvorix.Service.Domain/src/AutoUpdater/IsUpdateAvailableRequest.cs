/*
 * Carries an update-availability query: component, schema, mode, environment and update-type
 * numbers, the component version as text, and a license token.
 */
namespace Ralvorix.Service.Domain.AutoUpdater
{
    public class IsUpdateAvailableRequest
    {
        public int Component { get; set; }
        public string ComponentVersion { get; set; }
        public int SchemaVersion { get; set; }
        public int InstallationMode { get; set; }
        public int ConfigurationEnvironment { get; set; }
        public int AutoUpdateType { get; set; }
        public string AutoUpdateLicenseToken { get; set; }
    }
}
