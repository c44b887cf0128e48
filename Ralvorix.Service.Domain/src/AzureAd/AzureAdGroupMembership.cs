/*
 * Records that one directory object is a member of another, naming the child, the parent and the
 * owning container by id, with a navigation to each.
 */
namespace Ralvorix.Service.Domain.AzureAd
{
    public class AzureAdGroupMembership : IEntity
    {
        public int Id { get; set; }
        public int AzureAdChildObjectId { get; set; }
        public int AzureAdParentObjectId { get; set; }
        public int AzureAdContainerId { get; set; }

        public virtual AzureAdObject AzureAdObjectChild { get; set; }
        public virtual AzureAdObject AzureAdObjectParent { get; set; }
        public virtual AzureAdContainer AzureAdContainer { get; set; }

        public AzureAdGroupMembership()
        {
        }
    }
}
