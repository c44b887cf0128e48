/*
 * Relation kinds start at AdUser = 1, so LocalUser is 4.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum AssetUserRelationType
    {
        AdUser = 1,
        Ou,
        AdGroup,
        LocalUser
    }
}
