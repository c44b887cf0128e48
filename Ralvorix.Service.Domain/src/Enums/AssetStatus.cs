/*
 * Asset statuses start at Undefined = 1, so Deleted is 4.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum AssetStatus
    {
#pragma warning disable CS1591
        Undefined = 1,
        Enabled,
        Disabled,
        Deleted
#pragma warning restore CS1591
    }
}
