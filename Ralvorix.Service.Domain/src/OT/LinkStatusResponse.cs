/*
 * Bundles a machine name, certificate bytes, public key bytes, a link status and a server version
 * into one response.
 */
using Ralvorix.Service.Domain.Enums.NetworkDiscovery;

namespace Ralvorix.Service.Domain.OT;

public class LinkStatusResponse
{
    public string MachineName { get; set; }

    public byte[] Cert { get; set; }

    public byte[] PublicEncryptionKey { get; set; }

    public LinkStatus LinkStatus { get; set; }

    public string ServerVersion { get; set; }
}
