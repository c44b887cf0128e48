// Stand-in for the agent's server: the relay's WCF service, as Ralvorix.Echo.Client.SA's WcfAssetServiceAgent calls it.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;
using Ralvorix.Echo.Server.Domain.Model.Exceptions;
using Ralvorix.Echo.Server.IService;

namespace AgentServer
{
    /// <summary>
    /// Also the host's error handler: Mono's dispatcher answers every exception with an internal
    /// error fault, so a FaultException is given its own reason here, as .NET's dispatcher does.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    internal class EchoService : IEchoService, IErrorHandler
    {
        private readonly ServerData _data;

        public EchoService(ServerData data)
        {
            _data = data;
        }

        public void AddAssetScan(Guid agentKey, Guid assetId, byte[] content)
        {
            Console.WriteLine($"AddAssetScan from asset {assetId}");
            _data.SaveScan(assetId.ToString(), content);
        }

        /// <summary>
        /// The agent reads every answer as a WindowsClient; one without a file offers no update.
        /// </summary>
        public Client GetUpdate(Guid agentKey, Guid assetId, OperatingSystemFamily operatingSystem, Version clientVersion)
        {
            Console.WriteLine($"GetUpdate from asset {assetId}, version {clientVersion}");
            return new WindowsClient { ClientFile = _data.ZippedInstaller };
        }

        /// <summary>
        /// An unknown asset is a plain fault whose message the agent compares with AssetDoesNotExist.
        /// </summary>
        public AssetStatus GetAssetStatus(Guid agentKey, Guid assetId)
        {
            Console.WriteLine($"GetAssetStatus from asset {assetId}: {_data.Status}");
            if (!Enum.TryParse(_data.Status, out AssetStatus status))
            {
                throw new FaultException(EchoException.AssetDoesNotExist().Message);
            }
            return status;
        }

        public AssetGroup GetAssetGroupConfig(Guid agentKey, Guid assetId, OperatingSystemFamily operatingSystem)
        {
            Console.WriteLine($"GetAssetGroupConfig from asset {assetId}");
            return new AssetGroup { Config = _data.Config, ConfigV2 = _data.RpcConfig };
        }
    
        public bool HandleError(Exception error)
        {
            return false;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            if (error is FaultException faultException)
            {
                fault = Message.CreateMessage(version, MessageFault.CreateFault(new FaultCode("Sender"), faultException.Reason), faultException.Action);
            }
        }
    }
}
