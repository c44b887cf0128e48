/*
 * Asset status pinned as Disabled 0, Enabled 1 and Deleted 2; Disabled is the default.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum EchoAssetStatus
    {
        Disabled = 0,
        Enabled = 1,
        Deleted = 2
    }
}
