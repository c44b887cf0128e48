/*
 * Summary of an asset group: its id, status, both configuration blobs and the default flag.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class AssetGroupInfo
    {
        public Guid AssetGroupId { get; set; }

        public AssetGroupStatus Status { get; set; }

        public byte[] Config { get; set; }

        public byte[] ConfigV2 { get; set; }

        public bool IsDefault { get; set; }
    }
}
