/*
 * Runs the agent without end: RunLsAgentProcess calls RunOnce, sleeps for the wait it returns, and
 * waits the one-hour maximum when a round throws. A round reads the ini settings, fills in a
 * missing asset id and computer name, and gets a sender from Connect, which builds it through the
 * CommunicationFactory and asks for the asset status. It then refreshes the configuration and the
 * installer before GetNextScan decides whether ScanAndSend runs. _configSettings and the
 * MemoryCache carry state from round to round. Each normal return after the enabled check writes
 * the ini settings back, and the sender is disposed when the round ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Caching;
using System.Threading;
using Ralvorix.Echo.Client.BL.OsDetection;
using Ralvorix.Echo.Client.BL.Scanning;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Client.ISA;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;
using Ralvorix.Echo.Server.Domain.Model.Exceptions;
using Ralvorix.Echo.Shared.Tools;
using Ralvorix.IScanning.MsStore;
using Ralvorix.Scanning.Helper;
using Ralvorix.Scanning.Windows.CertificateScanning;
using Ralvorix.Scanning.Windows.DriverScanning;
using Ralvorix.Scanning.Windows.FirewallScanning;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Echo.Client.BL
{
    /// <summary>
    /// The agent's loop. Each round reads ls.agent.config, asks the server (directly or through the
    /// relay) for the asset's status and configuration, fetches an offered update, and scans and
    /// sends when a trigger of the configuration is due; then it waits for the next round.
    /// </summary>
    public class EchoClient : IEchoClient
    {
        /// <summary>
        /// Keys of the two cache records; a record under either key makes its server request skip
        /// until the record stops giving a value.
        /// </summary>
        private const string AssetStatusCacheKey = "AssetStatus";
        private const string ConfigurationCacheKey = "Configuration";
        /// <summary>
        /// Bounds that Clamp puts on every computed wait, so the loop checks again at least once an
        /// hour and never more often than once a minute.
        /// </summary>
        private static readonly TimeSpan MinimumWait = TimeSpan.FromMinutes(1);
        private static readonly TimeSpan MaximumWait = TimeSpan.FromHours(1);

        private readonly ICommunicationFactory _communicationFactory;
        private readonly IUpdateHelper _updateHelper;
        private readonly Server.Domain.IScanConfig _scanConfig;
        private readonly IIniFileManager _iniFileManager;
        private readonly IFileSystem _fileSystem;
        private readonly IDriverScanner _driverScanner;
        private readonly ICertificateScanningService _certificateScanningService;
        private readonly IMsStoreScanningManager _msStoreScanningManager;
        private readonly IConfigSettingsProvider _configSettingsProvider;
        /// <summary>
        /// Injected and kept for the object's lifetime, so cached records outlive a single round.
        /// </summary>
        private readonly MemoryCache _cache;
        /// <summary>
        /// Null until the first RunOnce loads it from file; later rounds keep this same object,
        /// which Connect and UpdateConfiguration change in place.
        /// </summary>
        private IConfigSettings _configSettings;

        public EchoClient(ICommunicationFactory communicationFactory, IUpdateHelper updateHelper, Server.Domain.IScanConfig scanConfig, IIniFileManager iniFileManager, IFileSystem fileSystem, IDriverScanner driverScanner, ICertificateScanningService certificateScanningService, IMsStoreScanningManager msStoreScanningManager, IConfigSettingsProvider configSettingsProvider, MemoryCache cache)
        {
            _communicationFactory = communicationFactory;
            _updateHelper = updateHelper;
            _scanConfig = scanConfig;
            _iniFileManager = iniFileManager;
            _fileSystem = fileSystem;
            _driverScanner = driverScanner;
            _certificateScanningService = certificateScanningService;
            _msStoreScanningManager = msStoreScanningManager;
            _configSettingsProvider = configSettingsProvider;
            _cache = cache;
        }

        /// <summary>
        /// The settings in use: from lsagentconfiguration.xml at the first round, then as the server
        /// sends them.
        /// </summary>
        public IConfigSettings ConfigSettings => _configSettings;

        /// <summary>
        /// Never returns; each round's exception is caught and logged here, so one failing round
        /// does not end the process.
        /// </summary>
        public void RunLsAgentProcess()
        {
            Logger.Info("Agent process started");
            while (true)
            {
                TimeSpan wait;
                try
                {
                    wait = RunOnce();
                }
                catch (Exception ex)
                {
                    Logger.Error("The agent round failed.", ex);
                    // A failed round waits the full hour, so a lasting error is retried hourly
                    // instead of in a tight loop.
                    wait = MaximumWait;
                }

                Logger.Info($"Next round in {wait}");
                Thread.Sleep(wait);
            }
        }

        /// <summary>
        /// One round of the loop; returns how long to wait before the next one.
        /// </summary>
        public TimeSpan RunOnce()
        {
            // The restored flag of GetConfig is not used here.
            var (iniSettings, _) = _iniFileManager.GetConfig();
            // Checked before anything else; a disabled agent neither contacts the server nor saves
            // the ini settings.
            if (!iniSettings.Enabled)
            {
                Logger.Info("The agent is disabled in ls.agent.config");
                return MaximumWait;
            }

            // Loaded from file only on the first round; afterwards the in-memory settings, as the
            // server updated them, stay in use.
            if (_configSettings == null)
            {
                _configSettings = _configSettingsProvider.LoadConfigFromFile().configSettings;
            }

            var agentVersion = GetAgentVersion();
            // A new asset id lives in memory until SaveIniSettings writes it later in this round.
            if (iniSettings.AssetId == Guid.Empty)
            {
                iniSettings.AssetId = Guid.NewGuid();
            }
            if (string.IsNullOrEmpty(iniSettings.ComputerName))
            {
                iniSettings.ComputerName = Environment.MachineName;
            }
            iniSettings.Version = agentVersion;

            var operatingSystem = new OperatingSystemDetector().GetOperatingSystem().Os;
            // A null sender means no server could be used, or the server does not know the asset
            // yet.
            var sender = Connect(iniSettings, operatingSystem, out var assetStatus);
            if (sender == null)
            {
                _iniFileManager.SaveIniSettings(iniSettings);
                return MaximumWait;
            }

            try
            {
                // Any status other than Enabled stops the round before the configuration, the
                // update and the scan.
                if (assetStatus != AssetStatus.Enabled)
                {
                    Logger.Info($"The asset is {assetStatus} on the server; not scanning.");
                    _iniFileManager.SaveIniSettings(iniSettings);
                    return MaximumWait;
                }

                // The configuration comes first because UpdateClient compares against its
                // LsAgentVersion and GetNextScan reads its triggers.
                UpdateConfiguration(sender);
                UpdateClient(sender, agentVersion);

                var now = DateTime.UtcNow;
                var nextScan = GetNextScan(iniSettings, now);
                // ForceScan makes the round scan even when the schedule says no scan is due.
                if (!iniSettings.ForceScan && nextScan > now)
                {
                    Logger.Info($"No scan due before {nextScan:u}");
                    _iniFileManager.SaveIniSettings(iniSettings);
                    // For example, a scan due in 20 minutes gives a 20-minute wait, one due in 3
                    // hours gives 1 hour, and one due in 10 seconds gives 1 minute.
                    return Clamp(nextScan - now);
                }

                // ScanAndSend sets LastScan when it produces a scan, so the GetNextScan below
                // measures from that new scan.
                ScanAndSend(sender, iniSettings, operatingSystem, agentVersion);
                // ForceScan asks for one scan; SaveIniSettings writes the unset flag as 0.
                iniSettings.ForceScan = false;
                iniSettings.Status = LsAgentStatus.Running;
                _iniFileManager.SaveIniSettings(iniSettings);
                // Computed again with the fresh LastScan; with no due trigger the result is
                // DateTime.MaxValue and Clamp turns it into one hour.
                return Clamp(GetNextScan(iniSettings, DateTime.UtcNow) - DateTime.UtcNow);
            }
            finally
            {
                (sender as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// Makes the sender and asks for the asset's status, which also proves the connection. The
        /// direct path tries https first and, unless SslNoFallback, http after a failed https
        /// request. Null when no server answers or the asset is unknown there.
        /// </summary>
        private ICommunicationSender Connect(IniSettings iniSettings, OperatingSystemFamily operatingSystem, out AssetStatus assetStatus)
        {
            // Set before any return so the out parameter is assigned on every path.
            assetStatus = AssetStatus.Disabled;
            // Candidate direct urls: the ini url first, then, unless SslNoFallback, an http url
            // built from Server and Port; an empty ini url leaves the list empty.
            var serverUrls = new List<string>();
            if (!string.IsNullOrEmpty(iniSettings.Url))
            {
                serverUrls.Add(iniSettings.Url);
                if (!iniSettings.SslNoFallback)
                {
                    serverUrls.Add($"http://{iniSettings.Server}:{iniSettings.Port}");
                }
            }

            // Either the scan configuration or the ini file can force the relay.
            var relayOnly = _scanConfig.RelayOnly || iniSettings.RelayOnly;
            // Attempt i uses serverUrls[i] as the first url; the loop ends only by a return,
            // because the WebException filter lets it go on only while another candidate remains.
            for (var i = 0; ; i++)
            {
                // Removes the candidates and puts those from index i on at the front, so the
                // factory's first non-blank url is serverUrls[i]; with [https-url, http-url],
                // attempt 0 uses the https url and attempt 1 the http url. With no candidates the
                // list is left as the server sent it.
                _configSettings.UrlList.RemoveAll(serverUrls.Contains);
                _configSettings.UrlList.InsertRange(0, serverUrls.Skip(i));
                // The factory returns null when no direct url exists and the relay lacks an agent
                // key or a url.
                var sender = _communicationFactory.CreateCommunication(_configSettings, iniSettings.AgentKey, iniSettings.AssetId, GetRelayUrl(iniSettings), operatingSystem, relayOnly);
                if (sender == null)
                {
                    return null;
                }

                try
                {
                    // When the status is still cached, no request is made here.
                    assetStatus = GetAssetStatus(sender);
                    return sender;
                }
                catch (EchoClientException ex) when (ex.Message == EchoClientException.AssetNotFound().Message)
                {
                    Logger.Warn("The asset is not registered on the server yet; waiting.");
                    return null;
                }
                catch (WebException ex) when (i + 1 < serverUrls.Count && !relayOnly)
                {
                    Logger.Warn($"No answer from {serverUrls[i]}: {ex.Message}; trying {serverUrls[i + 1]}");
                }
                catch (Exception ex)
                {
                    Logger.Error("Could not reach the server.", ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Precedence: the override url, then the acceptance url, then the prd2 url, and otherwise
        /// the default relay url.
        /// </summary>
        private string GetRelayUrl(IniSettings iniSettings)
        {
            if (!string.IsNullOrWhiteSpace(iniSettings.OverrideRelayUrl))
            {
                return iniSettings.OverrideRelayUrl;
            }
            if (iniSettings.UseRelayAccUrl)
            {
                return _scanConfig.RelayAccUrl;
            }
            return iniSettings.UseRelayPrd2Url ? _scanConfig.RelayPrd2Url : _scanConfig.RelayUrl;
        }

        private AssetStatus GetAssetStatus(ICommunicationSender sender)
        {
            // A record whose GetValue yields an AssetStatus saves the server call.
            if ((_cache.Get(AssetStatusCacheKey) as Server.Domain.CacheRecord)?.GetValue() is AssetStatus cached)
            {
                return cached;
            }

            var status = sender.GetAssetStatus();
            // The cache entry itself has no absolute expiry; the record holds
            // AssetStatusCacheExpiryInHours.
            _cache.Set(AssetStatusCacheKey, new Server.Domain.CacheRecord(status, _scanConfig.AssetStatusCacheExpiryInHours), ObjectCache.InfiniteAbsoluteExpiration);
            Logger.Info($"Asset status: {status}");
            return status;
        }

        /// <summary>
        /// Fetches the configuration once per ConfigurationCacheExpiryInHours and applies a valid one
        /// (ConfigSettingsProvider also saves it to lsagentconfiguration.xml).
        /// </summary>
        private void UpdateConfiguration(ICommunicationSender sender)
        {
            // Any value from the cached record skips the request.
            if ((_cache.Get(ConfigurationCacheKey) as Server.Domain.CacheRecord)?.GetValue() != null)
            {
                return;
            }

            var configFiles = sender.GetConfigFileV2();
            if (configFiles == null || !configFiles.IsValid())
            {
                Logger.Warn("The server sent no valid configuration.");
                return;
            }

            // The record is cached only after a successful update, so a refused configuration is
            // fetched again next round.
            if (_configSettingsProvider.UpdateConfigSettings(_configSettings, configFiles))
            {
                Logger.Info("Configuration updated");
                _cache.Set(ConfigurationCacheKey, new Server.Domain.CacheRecord(configFiles, _scanConfig.ConfigurationCacheExpiryInHours), ObjectCache.InfiniteAbsoluteExpiration);
            }
        }

        /// <summary>
        /// Downloads the installer when the configuration names a newer version; UpdateHelper keeps it
        /// only after its signature is verified.
        /// </summary>
        private void UpdateClient(ICommunicationSender sender, string agentVersion)
        {
            // Compares the version the configuration names with the running file version.
            if (!_updateHelper.ClientNeedsUpdate(_configSettings.LsAgentVersion, agentVersion))
            {
                return;
            }

            // The stream is disposed after SaveInstaller has used it.
            using (var installer = sender.UpdateClient(agentVersion))
            {
                if (installer == null || installer.Length == 0)
                {
                    Logger.Info("No installer offered");
                    return;
                }

                Logger.Info(_updateHelper.SaveInstaller(installer, _fileSystem)
                    ? "The installer of version " + _configSettings.LsAgentVersion + " is saved"
                    : "The installer was not saved; the agent goes on with version " + agentVersion);
            }
        }

        /// <summary>
        /// The earliest run of the configuration's triggers after the last scan, but not within
        /// IntervalLimitInHours of it.
        /// </summary>
        private DateTime GetNextScan(IniSettings iniSettings, DateTime now)
        {
            // An agent that never scanned measures from DateTime.MinValue.
            var lastScan = iniSettings.LastScan ?? DateTime.MinValue;
            // Once triggers get an interval of 0; a result of zero or less counts as no run, and
            // with no run at all the minimum is DateTime.MaxValue.
            var next = _configSettings.TriggersList
                .Select(trigger => ScheduleManager.CreateSchedule(
                        trigger.StartDateTime.ToUniversalTime().Ticks,
                        trigger.ExecutionMode == Server.Domain.Enum.ExecutionMode.Once ? 0 : trigger.Interval,
                        (byte)trigger.WeekDays,
                        (uint)trigger.MonthDays)
                    .GetNextSchedule(lastScan.Ticks, now.Ticks))
                .Where(ticks => ticks > 0)
                .DefaultIfEmpty(DateTime.MaxValue.Ticks)
                .Min();
            // For example, LastScan at 08:00 with IntervalLimitInHours 4 gives a limit of 12:00,
            // so a trigger due at 09:00 moves to 12:00; with no LastScan the limit is 0 and only
            // the triggers count.
            var limit = iniSettings.LastScan?.AddHours(_scanConfig.IntervalLimitInHours).Ticks ?? 0;
            return new DateTime(Math.Max(next, limit), DateTimeKind.Utc);
        }

        private void ScanAndSend(ICommunicationSender sender, IniSettings iniSettings, OperatingSystemFamily operatingSystem, string agentVersion)
        {
            Logger.Info("Scanning " + operatingSystem);
            // A null inventory ends the scan without setting LastScan or sending.
            var inventoryComputer = new InventoryFactory(_configSettings, _driverScanner, _certificateScanningService, _msStoreScanningManager, new FirewallManager(new MuiCacheManagerEmpty())).GetInventoryComputer();
            if (inventoryComputer == null)
            {
                return;
            }

            // Windows scans locally; other systems scan through a shell data source that uses the
            // ini sudo setting and the current user.
            IComputerScanResult scanResult = operatingSystem == OperatingSystemFamily.Windows
                ? inventoryComputer.ScanComputer()
                : inventoryComputer.ScanComputer(new ShellDataSource(iniSettings.Sudo, Environment.UserName, iniSettings.ComputerName));
            scanResult.LsAgentVersion = agentVersion;
            var scan = new ScanResultSerializer(agentVersion).SerializeScanResult(scanResult);
            // Set before sending, so a failed send still moves the schedule forward.
            iniSettings.LastScan = DateTime.UtcNow;

            // The uncompressed XML goes to the configured file.
            if (iniSettings.WriteScanToFile)
            {
                File.WriteAllText(_scanConfig.ScanOutputFileName, scan);
            }

            var content = _fileSystem.Zip(scan);
            // At least one attempt is made, even when RetrySendAttempts is 0 or negative.
            var attempts = Math.Max(1, _configSettings.RetrySendAttempts);
            for (var attempt = 1; attempt <= attempts; attempt++)
            {
                try
                {
                    // A false result and an exception both count as a failed attempt; LastSent
                    // changes only on success.
                    if (sender.SendScan(content))
                    {
                        Logger.Info($"Scan sent ({content.Length} bytes)");
                        iniSettings.LastSent = DateTime.UtcNow;
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error($"Sending the scan failed (attempt {attempt} of {attempts}).", ex);
                }

                // No pause after the last attempt: 3 attempts with RetrySendTime 30 give at most
                // two 30-second pauses.
                if (attempt < attempts)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(_configSettings.RetrySendTime));
                }
            }
        }

        /// <summary>
        /// Keeps a wait between MinimumWait and MaximumWait; a negative wait for an overdue scan
        /// becomes one minute.
        /// </summary>
        private static TimeSpan Clamp(TimeSpan wait)
        {
            return wait < MinimumWait ? MinimumWait : wait > MaximumWait ? MaximumWait : wait;
        }

        /// <summary>
        /// The file version of the agent's core library, as ScanRunner logs it.
        /// </summary>
        private static string GetAgentVersion()
        {
            // Read from the core library's file in the application's base directory.
            return FileVersionInfo.GetVersionInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.AGENT_SERVICE_CORE_DLL)).FileVersion;
        }
    }
}
