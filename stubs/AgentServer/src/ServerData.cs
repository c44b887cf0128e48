// Stand-in for the agent's server: what it answers with, and where it keeps the scans it receives.
using System;
using System.IO;
using System.Linq;
using Ralvorix.Service.Utilities.Zipping;

namespace AgentServer
{
    internal class ServerData
    {
        /// <summary>An AssetStatus name, or "AssetDoesNotExist" for a server that knows no asset.</summary>
        public string Status { get; }

        public byte[] Config { get; }

        /// <summary>Null when not given.</summary>
        public byte[] RpcConfig { get; }

        /// <summary>The installer in the agent's zip format (GZip and a 4-byte length); null when not given.</summary>
        public byte[] ZippedInstaller { get; }

        private readonly string _scansFolder;

        public ServerData(string status, string configPath, string rpcConfigPath, string installerPath, string scansFolder)
        {
            Status = status;
            Config = File.ReadAllBytes(configPath);
            RpcConfig = rpcConfigPath != null ? File.ReadAllBytes(rpcConfigPath) : null;
            ZippedInstaller = installerPath != null ? ZippingUtils.Zip(File.ReadAllBytes(installerPath)) : null;
            _scansFolder = Directory.CreateDirectory(scansFolder).FullName;
        }

        /// <summary>
        /// Keeps a scan as the agent wrote it before zipping, one file per scan.
        /// </summary>
        public void SaveScan(string assetId, byte[] zipped)
        {
            var scan = ZippingUtils.Decompress(zipped.Take(zipped.Length - 4).ToArray());
            var path = Path.Combine(_scansFolder, $"{assetId}-{DateTime.UtcNow:yyyyMMddHHmmssfff}.scan");
            File.WriteAllBytes(path, scan);
            Console.WriteLine($"Scan of {assetId} kept in {path} ({scan.Length} bytes)");
        }
    }
}
