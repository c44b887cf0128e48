/*
 * Holds one Azure AD device as read from the directory, tied both to an inventory asset and to its
 * directory object.
 */
using System;

namespace Ralvorix.Service.Domain.AzureAd
{
    public class AzureAdDevice : IEntity
    {
        public int Id { get; set; }
        public Guid AzureId { get; set; }
        public bool AccountEnabled { get; set; }
        public Guid DeviceId { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// Nullable, unlike AccountEnabled, so these can stay unset.
        /// </summary>
        public bool? IsCompliant { get; set; }
        public bool? IsManaged { get; set; }
        public string MdmAppId { get; set; }
        public DateTime? OnPremisesLastSyncDateTime { get; set; }
        public bool? OnPremisesSyncEnabled { get; set; }
        public string OperatingSystem { get; set; }
        public string OperatingSystemVersion { get; set; }
        public string ProfileType { get; set; }
        public Guid? RegisteredOwnerId { get; set; }
        public string TrustType { get; set; }
        public DateTime? LastChanged { get; set; }

        //Relational
        public int AssetId { get; set; }
        /// <summary>
        /// AssetId is a plain int rather than a nullable one, so every device row carries an asset
        /// id.
        /// </summary>
        public Asset Asset { get; set; }
        public AzureAdObject AzureAdObject { get; set; }
    }
}
