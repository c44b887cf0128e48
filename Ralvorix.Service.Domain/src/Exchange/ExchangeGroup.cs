/*
 * Exchange group record keyed by an integer Id and a ServerId, holding directory attributes as
 * strings, nullable flags, UTC timestamps and two member lists that the class itself never fills.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Exchange
{
    public class ExchangeGroup
    {
        public ExchangeGroup() { }

        public int Id { get; set; }
        public int ServerId { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string GroupType { get; set; }
        public string SamAccountName { get; set; }
        public string Sid { get; set; }
        public string SidHistory { get; set; }
        public string SimpleDisplayName { get; set; }
        public string RecipientType { get; set; }
        public string RecipientTypeDetails { get; set; }
        public string WindowsEmailAddress { get; set; }
        public string Notes { get; set; }
        public string PhoneticDisplayName { get; set; }
        public string OrganizationalUnit { get; set; }
        public string SeniorityIndex { get; set; }
        public bool? IsHierarchicalGroup { get; set; }
        public bool? IsDirSynced { get; set; }
        public string Identity { get; set; }
        public bool? IsValid { get; set; }
        public string ExchangeVersion { get; set; }
        public string DistinguishedName { get; set; }

        /// <summary>
        /// Nullable, yet initialised to Guid.Empty, so a new instance reports Empty rather than
        /// null; assigning null is still allowed.
        /// </summary>
        public Guid? Guid { get; set; } = System.Guid.Empty;
        public DateTime? WhenChangedUTC { get; set; }
        public DateTime? WhenCreatedUTC { get; set; }

        /// <summary>
        /// Both member lists start as null rather than empty, so callers must assign or check them
        /// before iterating or adding.
        /// </summary>
        public List<ExchangeGroupMember> GroupMembers { get; set; }
        public List<ExchangeGroupMember> ChildGroupMembers { get; set; }
    }
}
