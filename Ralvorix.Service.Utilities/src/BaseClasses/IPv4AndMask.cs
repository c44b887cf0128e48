/*
 * Pairs an IP address with a subnet mask; both public fields start null.
 */
using System.Net;

namespace Ralvorix.Service.Utilities.BaseClasses
{
    public class IPv4AndMask
    {
        public IPAddress IPv4Address;
        public IPAddress SubnetMask;
    }
}
