/*
 * Gives IP collections string and IPAddress lookups by converting both with IPAddressToNumber into
 * the numeric form. Subclasses then implement only In(uint) and the string enumerator.
 */
using System.Collections;
using System.Net;

namespace Ralvorix.Service.Utilities.IpAddresses
{
    public abstract class AbstractIPCollection : IPCollection
    {
        public bool In(IPAddress ip) => In(ip.IPAddressToNumber());

        public bool In(string ip) => In(ip.IPAddressToNumber());

        public abstract bool In(uint ip);

        public abstract IEnumerator<string> GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
