/*
 * Describes one update package, with its zip bytes, hash, severity and space needs, and keeps its
 * version in two synced forms: the string VersionInternal, which is mapped for storage, and the
 * parsed Version, which NotMapped keeps out of the mapping.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.AutoUpdater
{
    public class AutoUpdate
    {
        private string _versionInternal;
        private Version _version;

        public string VersionInternal
        {
            get => _versionInternal;
            set
            {
                _versionInternal = value;
                // Text that Version.TryParse rejects, such as "v2", leaves Version null but keeps
                // the raw string, so the two forms can disagree.
                _version = Version.TryParse(_versionInternal, out Version tempVersion)
                    ? tempVersion
                    : null;
            }
        }
        public int Id { get; set; }
        public int Severity { get; set; }
        public byte[] ZipFile { get; set; }
        public bool IsValid { get; set; }
        public int SpaceRequiredMb { get; set; }
        public string Description { get; set; }
        public bool IsManualInstallationRequired { get; set; }
        public string FileHash { get; set; }

        [NotMapped]
        public Version Version
        {
            get => _version;
            set
            {
                _version = value;
                _versionInternal = _version?.ToString();
            }
        }
    }
}
