/*
 * Summary of an asset: its id, status and the id of its group.
 */
using System;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class AssetInfo
    {
        public Guid AssetId { get; set; }

        public AssetStatus Status { get; set; }

        public Guid AssetGroupId { get; set; }
    }
}
