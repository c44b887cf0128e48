/*
 * Transport protocols for OT discovery; None is -1, so Tcp takes zero and is the default, not
 * None.
 */
namespace Ralvorix.Service.Domain.Enums.NetworkDiscovery.OT
{
    public enum NetworkProtocol
    {
        None = -1,
        Tcp,
        Udp
    }
}
