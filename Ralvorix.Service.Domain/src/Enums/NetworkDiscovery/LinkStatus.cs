/*
 * Link states in network discovery; Pending is zero, the value an unset field holds.
 */
namespace Ralvorix.Service.Domain.Enums.NetworkDiscovery
{
    public enum LinkStatus
    {
        Pending,
        Approved,
        Declined,
        Unlinked
    }
}
