using System;
using System.Linq;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Client.ISA;
using Ralvorix.Echo.Client.SA;
using Ralvorix.Echo.Client.SA.InternalCommunication;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Service.Logging;

namespace Ralvorix.Echo.Client.BL
{
    /// <summary>
    /// The direct path goes to the first of the settings' server urls; the relay is used when
    /// relayOnly is set or no server url is known, and needs the agent key.
    /// </summary>
    public class CommunicationFactory : ICommunicationFactory
    {
        public ICommunicationSender CreateCommunication(IConfigSettings settings, Guid agentKey, Guid assetId, string relayUrl, OperatingSystemFamily operatingSystem, bool relayOnly)
        {
            if (!relayOnly)
            {
                var url = settings.UrlList.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x));
                if (url != null)
                {
                    Logger.Info("Using the direct connection to " + url);
                    return new InternalCommunicationSender(url, assetId, operatingSystem);
                }
            }

            if (agentKey == Guid.Empty || string.IsNullOrWhiteSpace(relayUrl))
            {
                Logger.Error("No communication possible: there is no server url, and the relay needs an agent key and a relay url.");
                return null;
            }

            Logger.Info("Using the relay " + relayUrl);
            return new RelayCommunicationSender(new WcfAssetServiceAgent(relayUrl), agentKey, assetId, operatingSystem);
        }
    }
}
