/*
 * Base for the IPv4 and IPv6 wrappers: it holds the wrapped address and leaves the numeric and
 * range checks to subclasses.
 */
using System;
using System.Net;

namespace Ralvorix.Service.Utilities.IpAddresses
{
    public abstract class NetIpAddressWrapper : IIpAddressWrapper
    {
        protected readonly IPAddress _internalIp;
        public abstract long? ToNumeric();
        public abstract bool IsPrivate();
        public abstract bool IsLoopback();
        public abstract bool IsLinkLocal();

        /// <summary>
        /// Rejecting null here means subclass checks can read _internalIp without guarding.
        /// </summary>
        protected NetIpAddressWrapper(IPAddress ip)
        {
            if (ip == null)
            {
                throw new ArgumentNullException("ip");
            }

            _internalIp = ip;
        }

        public override string ToString() => _internalIp.ToString();
    }
}
