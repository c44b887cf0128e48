/*
 * Logs one update failure with its message, time and a sent-to-API flag, along with the attempted
 * and previous versions. Each version is held twice, as a raw string and as a parsed Version, and
 * each setter rewrites its partner so the pair stays in step.
 */
using System;

namespace Ralvorix.Service.Domain.AutoUpdater
{
    public class AutoUpdateError
    {
        private string _version;
        private Version _parsedVersion;
        private string _previousVersion;
        private Version _parsedPreviousVersion;

        /// <summary>
        /// Does no setup, so every version field starts out null.
        /// </summary>
        public AutoUpdateError()
        {
            
        }
        
        public string VersionInternal
        {
            get => _version;
            set
            {
                _version = value;
                // Text that Version.TryParse rejects, such as "v2", leaves the parsed form null
                // but keeps the string exactly as given.
                _parsedVersion = Version.TryParse(_version, out Version tempVersion)
                    ? tempVersion
                    : null;
            }
        }
        
        public Version Version
        {
            get => _parsedVersion;
            set
            {
                _parsedVersion = value;
                // Normalizes the string: assigning a Version of 2.0 stores "2.0", whatever text
                // was there before, and null clears both.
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
        
        public Version PreviousVersion
        {
            get => _parsedPreviousVersion;
            set
            {
                _parsedPreviousVersion = value;
                _previousVersion = _parsedPreviousVersion?.ToString();
            }
        }
        
        public int Id { get; set; }
        public string ErrorMessage { get; set; }
        public DateTime DateOccurred { get; set; }
        public bool IsSentToApi { get; set; }
    }
}
