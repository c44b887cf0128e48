using System.IO;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;

namespace Ralvorix.Echo.Client.ISA
{
    /// <summary>
    /// The agent's conversation with its server, over the direct HTTP path or the relay.
    /// </summary>
    public interface ICommunicationSender
    {
        AssetStatus GetAssetStatus();

        string GetConfigFile();

        EchoConfigFiles GetConfigFileV2();

        bool SendScan(byte[] content);

        MemoryStream UpdateClient(string lsAgentVersion);
    }
}
