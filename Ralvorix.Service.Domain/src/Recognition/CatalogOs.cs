/*
 * Holds one operating-system catalog record as plain settable properties. A fluent setter stamps
 * the online-update time and returns the record, so the call can be chained.
 */
using Ralvorix.Service.Domain.Interfaces;

namespace Ralvorix.Service.Domain.Recognition
{
    public class CatalogOs : IBigEntity
    {

        public CatalogOs() { }

        public long Id { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string Build { get; set; }
        public string FullName { get; set; }
        public DateTime? LastUpdateTime { get; set; }
        public long? MakeId { get; set; }
        public long? ParentId { get; set; }
        public DateTime? ReleaseDate { get; set; }
        public DateTime? EndOfSupportDate { get; set; }
        public DateTime? EndOfLifeDate { get; set; }
        public string LogoImageUrl { get; set; }
        public string BannerImageUrl { get; set; }
        public string WikipediaId { get; set; }
        public string WikipediaLangCode { get; set; }
        public string WebsiteUrl { get; set; }
        public string SupportUrl { get; set; }
        public string SupportPhone { get; set; }
        public string FacebookAccount { get; set; }
        public string TwitterAccount { get; set; }
        /// <summary>
        /// As a nullable byte, the score ranges from 0 through 255, and null means no score is set.
        /// </summary>
        public byte? MatchScore { get; set; }
        public DateTime LastOnlineUpdateTimeUtc { get; set; }

        /// <summary>
        /// Returns the same instance rather than a copy, so os.SetLastOnlineUpdateTimeUtc(now) both
        /// stamps the record and hands it back for further use.
        /// </summary>
        public CatalogOs SetLastOnlineUpdateTimeUtc(DateTime value)
        {
            LastOnlineUpdateTimeUtc = value;
            return this;
        }
    }
}
