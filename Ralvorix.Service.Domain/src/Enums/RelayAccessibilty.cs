/*
 * Relay access answers pinned to 0, 1 and 2, with Denied as the default.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum RelayAccessibilty
    {
        Denied = 0,
        Allowed = 1,
        OverrideRequired = 2
    }
}
