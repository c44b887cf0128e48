using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Utilities.IpAddresses;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    /// <summary>
    /// Implementer for the IDnsOrchestrator.
    /// </summary>
    public class DnsOrchestrator : IDnsOrchestrator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DnsOrchestrator"/> class.
        /// </summary>
        public DnsOrchestrator()
        {
        }

        /// <inheritdoc />
        public string GetDnsName(ILinux device, string serverName = "")
        {
            // The scan server's own name is excluded from the lookup result; an empty serverName
            // is the default.
            string dnsName = IpTools.GetDnsNameForIpAddressExcludeScanServerName(device.IpAddress, serverName);

            return dnsName;
        }
    }
}
