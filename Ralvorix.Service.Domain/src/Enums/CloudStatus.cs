/*
 * Cloud link state, where Default is 0 and Unlinked is 1.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum CloudStatus
    {
        Default = 0,
        Unlinked = 1
    }
}
