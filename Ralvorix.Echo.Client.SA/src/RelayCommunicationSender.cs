/*
 * Forwards this agent's requests to an asset service agent and tags each call with the agent key
 * and asset id. Config and update lookups also pass the operating system family. Config bytes from
 * the asset group are decoded as UTF-8 text, and a missing or empty config yields null. An update
 * arrives as a byte array, which is wrapped in a memory stream, or null when there is no new
 * version.
 */
using System;
using System.IO;
using Ralvorix.Echo.Client.ISA;
using Ralvorix.Echo.Server.Domain.Enum;
using System.Text;

namespace Ralvorix.Echo.Client.SA
{
	public class RelayCommunicationSender : ICommunicationSender, IDisposable
	{
		private readonly IAssetServiceAgent _serviceAgent;
		/// <summary>
		/// These identity values are read on every call, so changing them after construction
		/// affects all later requests.
		/// </summary>
		public Guid AgentKey { get; set; }
		public Guid AssetId { get; set; }
		public OperatingSystemFamily OperatingSystem { get; set; }

		public RelayCommunicationSender(IAssetServiceAgent serviceAgent, Guid agentKey, Guid assetId, OperatingSystemFamily operatingSystem)
		{
			_serviceAgent = serviceAgent;
			AgentKey = agentKey;
			AssetId = assetId;
			OperatingSystem = operatingSystem;
		}


		public AssetStatus GetAssetStatus()
		{
			return _serviceAgent.GetAssetStatus(AgentKey, AssetId);
		}

		public string GetConfigFile()
		{
			string configFile = null;
			var assetGroup = _serviceAgent.GetAssetGroup(AgentKey, AssetId, OperatingSystem);
			if(assetGroup?.Config != null && assetGroup.Config.Length > 0)
			{
				configFile = Encoding.UTF8.GetString(assetGroup.Config);
			}
			return configFile;
		}
		public Server.Domain.Model.EchoConfigFiles GetConfigFileV2()
		{
			Server.Domain.Model.EchoConfigFiles configFiles = null;
			var assetGroup = _serviceAgent.GetAssetGroup(AgentKey, AssetId, OperatingSystem);
			if (assetGroup?.Config != null && assetGroup.Config.Length > 0)
			{
				// ConfigV2 is decoded only when present, but the primary Config must be non-empty
				// for any result, so a group with only ConfigV2 returns null.
				configFiles = new Server.Domain.Model.EchoConfigFiles(Encoding.UTF8.GetString(assetGroup.Config),assetGroup.ConfigV2 != null ? Encoding.UTF8.GetString(assetGroup.ConfigV2) : null);
			}
			return configFiles;
		}

		public bool SendScan(byte[] content)
		{
			return _serviceAgent.CreateScan(AgentKey, AssetId, content);
		}

		public System.IO.MemoryStream UpdateClient(string lsAgentVersion)
		{
			var update = (Server.Domain.Model.WindowsClient)_serviceAgent.GetUpdate(AgentKey, AssetId, OperatingSystem,
				lsAgentVersion);
			if (null == update.ClientFile || update.ClientFile.Length == 0)
			{
				// No new version available.
				return null;
			}
			else
			{
				var msUpdateClient = new MemoryStream(update.ClientFile);
				return msUpdateClient;
			}
		}
		public void Dispose()
		{				
		}
	}
}
