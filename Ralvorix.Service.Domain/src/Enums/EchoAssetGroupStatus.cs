/*
 * Group status pinned as Disabled 0, Enabled 1 and Deleted 2.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum EchoAssetGroupStatus
    {
        Disabled = 0,
        Enabled = 1,
        Deleted = 2
    }
}
