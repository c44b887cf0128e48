namespace Ralvorix.Service.Domain.Sccm;

/// <summary>
/// Client edition that SCCM reports for a device; SccmAsset maps it to an asset type.
/// </summary>
public enum ClientEdition
{
    Workstation,
    Server,
    BuildInServers
}
