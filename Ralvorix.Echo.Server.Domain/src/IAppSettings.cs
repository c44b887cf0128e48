/*
 * Settings contract giving a root path and installer file name, plus installer paths per version,
 * scan paths per asset and config paths per relay.
 */
using System;

namespace Ralvorix.Echo.Server.Domain
{
    public interface IAppSettings
    {
        string RootPath { get; }

        string InstallerFileName { get; }

        string GetInstallerPath(string version);

        string GetScanPath(Guid relayKey, Guid assetId);

        string GetConfigPath(Guid relayKey);
    }
}
