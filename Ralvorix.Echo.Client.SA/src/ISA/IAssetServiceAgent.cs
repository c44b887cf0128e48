/*
 * Declares four relay operations, each keyed by agent key and asset id. Unlike IEchoService,
 * CreateScan returns a bool and GetUpdate takes the client version as a string.
 */
using System;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;

namespace Ralvorix.Echo.Client.ISA
{
    /// <summary>
    /// The relay's asset operations, as RelayCommunicationSender calls them.
    /// </summary>
    public interface IAssetServiceAgent
    {
        bool CreateScan(Guid agentKey, Guid assetId, byte[] content);

        Server.Domain.Model.Client GetUpdate(Guid agentKey, Guid assetId, OperatingSystemFamily operatingSystem, string clientVersion);

        AssetStatus GetAssetStatus(Guid agentKey, Guid assetId);

        AssetGroup GetAssetGroup(Guid agentKey, Guid assetId, OperatingSystemFamily operatingSystem);
    }
}
