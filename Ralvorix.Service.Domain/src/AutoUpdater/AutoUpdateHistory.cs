/*
 * Records one installation attempt on a scan server: date, status, description, feedback message,
 * OS build number and whether it was sent to the API. The current and previous versions are each
 * kept as a raw string and a parsed Version that update each other through their setters. Json.NET
 * writes only the string forms, because the parsed properties carry JsonIgnore.
 */
using System;
using Ralvorix.Service.Domain.Enums;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.AutoUpdater
{
    public class AutoUpdateHistory
    {
        private string _version;
        private Version _parsedVersion;
        private string _previousVersion;
        private Version _parsedPreviousVersion;

        public int Id { get; set; }
        public DateTime InstallationDate { get; set; }
        public AutoUpdateStatus Status { get; set; }
        public string ScanServerName { get; set; }
        
        public string VersionInternal
        {
            get => _version;
            set
            {
                _version = value;
                // A parse failure sets the parsed form to null but keeps the raw string, so
                // VersionInternal can hold text while Version is null.
                _parsedVersion = Version.TryParse(_version, out Version tempVersion)
                    ? tempVersion
                    : null;
            }
        }
        
        [JsonIgnore]
        public Version Version
        {
            get => _parsedVersion;
            set
            {
                _parsedVersion = value;
                _version = _parsedVersion?.ToString();
            }
        }

        public string PreviousVersionInternal
        {
            get => _previousVersion;
            set
            {
                _previousVersion = value;
                _parsedPreviousVersion = Version.TryParse(_previousVersion, out Version tempVersion)
                    ? tempVersion
                    : null;
            }
        }
        
        [JsonIgnore]
        public Version PreviousVersion
        {
            get => _parsedPreviousVersion;
            set
            {
                _parsedPreviousVersion = value;
                // Assigning null clears both forms of the previous version.
                _previousVersion = _parsedPreviousVersion?.ToString();
            }
        }
        
        public string Description { get; set; }
        public bool IsSentToApi { get; set; }
        public string InstallationFeedbackMessage { get; set; }
        public string OsBuildNumber { get; set; }
    }
}
