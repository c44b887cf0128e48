/*
 * Asset group entity and its status enum; a group carries a relay key, two configuration blobs, a
 * default flag and its assets.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ralvorix.Echo.Server.Domain.Model
{
    /// <summary>
    /// DataContract with EnumMember on each member makes every status value available to
    /// data-contract serialization by name.
    /// </summary>
    [DataContract]
    public enum AssetGroupStatus
    {
        [EnumMember] Disabled = 0,
        [EnumMember] Enabled = 1,
        [EnumMember] Deleted = 2
    }

    public class AssetGroup : EntityBase
    {
        public AssetGroup()
        {
            Assets = new List<Asset>();
            IsDefaultGroup = false;
            // A new group starts enabled, not the default group and with no assets, while
            // IsUpdated is false and both configs are null.
            Status = AssetGroupStatus.Enabled;
        }

        public bool IsUpdated { get; set; }

        public Guid RelayKey { get; set; }

        public bool IsDefaultGroup { get; set; }

        public byte[] Config { get; set; }

        public byte[] ConfigV2 { get; set; }

        public AssetGroupStatus Status { get; set; }

        public List<Asset> Assets { get; set; }
    }
}
