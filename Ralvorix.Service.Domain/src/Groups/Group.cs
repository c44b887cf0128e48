/*
 * Links one asset to one GroupUni entry by their IDs, keeps the time of the last change, and
 * exposes both as navigation properties.
 */
using System;

namespace Ralvorix.Service.Domain.Groups
{
    public class Group
    {
        public int Id { get; set; }

        public int AssetId { get; set; }
        public int GroupUniId { get; set; }
        public DateTime LastChanged { get; set; }

        public virtual GroupUni GroupUni { get; set; }
        public virtual Asset Asset { get; set; }
    }
}
