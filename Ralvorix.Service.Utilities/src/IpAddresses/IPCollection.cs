/*
 * An enumerable collection of address strings that tests membership for an address given as
 * IPAddress, string or uint.
 */
using System.Collections.Generic;
using System.Net;

namespace Ralvorix.Service.Utilities.IpAddresses
{
    public interface IPCollection : IEnumerable<string>
    {
        bool In(IPAddress ip);

        bool In(string ip);

        bool In(uint ip);
    }
}
