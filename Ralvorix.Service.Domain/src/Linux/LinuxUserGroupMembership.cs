/*
 * Join record linking one LinuxUser to one LinuxGroup within an asset, keyed by MemberUserId and
 * MemberGroupId.
 */
namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxUserGroupMembership : IEntity
    {
        public LinuxUserGroupMembership()
        {
        }

        public int Id { get; set; }

        public int MemberUserId { get; set; }

        public int MemberGroupId { get; set; }
        public int AssetId { get; set; }

        public LinuxUser User { get; set; }

        public LinuxGroup Group { get; set; }

        public Asset Asset { get; set; }
    }
}
