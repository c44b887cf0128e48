/*
 * Declares a DNS name lookup for an ILinux device. serverName is optional and may be omitted.
 */
using Ralvorix.Service.Domain.Scanning;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface IDnsOrchestrator
    {
        string GetDnsName(ILinux device, string serverName = "");
    }
}
