/*
 * Declares the relay's four WCF operations, each keyed by agent key and asset id. AddAssetScan
 * returns nothing, so its failure reaches the caller only as an exception. GetUpdate takes the
 * client version as a System.Version.
 */
using System;
using System.ServiceModel;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;

namespace Ralvorix.Echo.Server.IService
{
    /// <summary>
    /// The relay's WCF contract, as WcfAssetServiceAgent calls it.
    /// </summary>
    [ServiceContract]
    public interface IEchoService
    {
        [OperationContract]
        void AddAssetScan(Guid agentKey, Guid assetId, byte[] content);

        [OperationContract]
        Server.Domain.Model.Client GetUpdate(Guid agentKey, Guid assetId, OperatingSystemFamily operatingSystem, Version clientVersion);

        [OperationContract]
        AssetStatus GetAssetStatus(Guid agentKey, Guid assetId);

        [OperationContract]
        AssetGroup GetAssetGroupConfig(Guid agentKey, Guid assetId, OperatingSystemFamily operatingSystem);
    }
}
