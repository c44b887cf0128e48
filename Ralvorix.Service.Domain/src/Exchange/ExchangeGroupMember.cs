/*
 * Membership row carrying a GroupId plus nullable UserId and ChildGroupId, so a row can point at a
 * user, a nested group or neither.
 */
namespace Ralvorix.Service.Domain.Exchange
{
    public class ExchangeGroupMember
    {
        public ExchangeGroupMember() { }

        public int Id { get; set; }
        public int GroupId { get; set; }
        public int? UserId { get; set; }
        public int? ChildGroupId { get; set; }
    }
}
