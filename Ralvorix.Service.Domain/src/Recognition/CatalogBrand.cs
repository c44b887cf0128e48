/*
 * Holds a catalog brand entry under a long id: name, country, classes, image and website links,
 * support contacts, social media accounts, warranty and community links, a match score and two
 * update times.
 */
using Ralvorix.Service.Domain.Interfaces;
using System;

namespace Ralvorix.Service.Domain.Recognition
{
    public class CatalogBrand : IBigEntity
    {
        public CatalogBrand()
        {
        }

        public long Id { get; set; }
        public string Name { get; set; }
        public string CountryCode { get; set; }
        public string Classes { get; set; }
		/// <summary>
		/// LastUpdateTime can be null, but LastOnlineUpdateTimeUtc is not nullable and reads
		/// DateTime.MinValue until set.
		/// </summary>
		public DateTime? LastUpdateTime { get; set; }
		public string LogoImageUrl { get; set; }
        public string BannerImageUrl { get; set; }
        public string WikipediaId { get; set; }
        public string WikipediaLangCode { get; set; }
        public string WebsiteUrl { get; set; }
        public string SupportUrl { get; set; }
        public string SupportPhone { get; set; }
        public string FacebookAccount { get; set; }
        public string TwitterAccount { get; set; }
        public string InstagramAccount { get; set; }
        public string PinterestAccount { get; set; }
        public string YoutubeAccount { get; set; }
        public string LinkedInAccount { get; set; }
        public string WarrantyUrl { get; set; }
        public string WarrantyDirectUrl { get; set; }
        public string CommunityUrl { get; set; }
        /// <summary>
        /// A nullable byte, so the score is 0 to 255 or null.
        /// </summary>
        public byte? MatchScore { get; set; }
        public DateTime LastOnlineUpdateTimeUtc { get; set; }

        /// <summary>
        /// Sets LastOnlineUpdateTimeUtc and returns this same instance so calls can be chained,
        /// e.g. brand.SetLastOnlineUpdateTimeUtc(now).Name.
        /// </summary>
        public CatalogBrand SetLastOnlineUpdateTimeUtc(DateTime value)
        {
            LastOnlineUpdateTimeUtc = value;
            return this;
        }
    }
}
