namespace Ralvorix.Service.Domain
{
    /// <summary>
    /// Containts settings last read by the server
    /// </summary>
    public class AsServer
    {
        /// <summary>
        /// Snapshot of scanning server settings. Most values are kept as read, so range checks on
        /// days, threads and ports are the callers' duty.
        /// </summary>
        public AsServer()
        {
        }

        public string? Servername { get; set; }

        public bool ActiveScanning { get; set; }

        public int Listenport { get; set; }

        public int ConcurrentThreads { get; set; }
        
        public int IpScanThreads { get; set; }
        
        /// <summary>
        /// Defaults to 0 rather than null, so a new object reads as zero threads until it is
        /// loaded.
        /// </summary>
        public int? MaxDeploymentThreads { get; set; } = 0;
        
        public bool RmadComp { get; set; }

        public bool NaadComp { get; set; }

        public bool RmadUser { get; set; }

        public bool Makeactive { get; set; }

        public bool MakeactiveIndirect { get; set; }

        public bool DelHist { get; set; }

        /// <summary>
        /// Used with DelHist; the day count only matters when the matching flag is set. The same
        /// pairing holds for DelCompDays and NaCompDays.
        /// </summary>
        public int DelHistDays { get; set; }

        public bool DelComp { get; set; }

        public int DelCompDays { get; set; }

        public bool NaComp { get; set; }

        public int NaCompDays { get; set; }

        public int DelEventDays { get; set; }

        public int DelSysLogDays { get; set; }

        public bool RefRadComp { get; set; }

        public bool RefRadUsers { get; set; }

        public bool SendAlertreports { get; set; }

        public bool SendEventAlerts { get; set; }

        public bool Mailnow { get; set; }

        public bool IpScannow { get; set; }

        /// <summary>
        /// Day1rep to Day7rep each pair with the matching DayNtimerep; only the time of day is
        /// meaningful when the flag is on.
        /// </summary>
        public bool Day1rep { get; set; }

        public bool Day2rep { get; set; }

        public bool Day3rep { get; set; }

        public bool Day4rep { get; set; }

        public bool Day5rep { get; set; }

        public bool Day6rep { get; set; }

        public bool Day7rep { get; set; }

        /// <summary>
        /// Non-nullable, so an unset time reads as DateTime.MinValue.
        /// </summary>
        public DateTime Day1timerep { get; set; }

        public DateTime Day2timerep { get; set; }

        public DateTime Day3timerep { get; set; }

        public DateTime Day4timerep { get; set; }

        public DateTime Day5timerep { get; set; }

        public DateTime Day6timerep { get; set; }

        public DateTime Day7timerep { get; set; }

        public bool RmdiUser { get; set; }

        public bool RmdiComp { get; set; }

        public bool NadiComp { get; set; }

        public bool EvInfo { get; set; }

        public bool EvSuccess { get; set; }

        public bool EvUptime { get; set; }

        public int DelUptimeDays { get; set; }

        public bool EvWarning { get; set; }

        public bool EvFailure { get; set; }

        public int DelLogonInfo { get; set; }

        public bool IsDomain { get; set; }

        public string? DNSName { get; set; }

        public bool SmtpUseSsl { get; set; }

        public bool EnableProxy{ get; set; }

        public string? ProxyName { get; set; }

        public int? ProxyPort { get; set; }

        public bool EnableProxyAuth { get; set; }

        public string? ProxyLogin { get; set; }

        /// <summary>
        /// Kept next to ProxyPasswordKeyHash; change both together.
        /// </summary>
        public string? ProxyPassword { get; set; }

        public string? ProxyDomain { get; set; }

        public int? ProxyPasswordKeyHash { get; set; }

        public bool EnableWarrantyScanning { get; set; }

        /// <summary>
        /// This user gets added to all queries.
        /// Only one user per server allowed, otherwise all will be set to active.
        /// </summary>
        public string? CurrentUser { get; set; }
        
        public bool RenamedComputerDetection { get; set; }
        
        /// <summary>
        /// Nullable unlike RenamedComputerDetection, so null must be read as unset, not as false.
        /// </summary>
        public bool? RenamedComputerDetectionWithoutMac { get; set; }

        /// <summary>
        /// Non-nullable; a server that never ran an active scan shows DateTime.MinValue here.
        /// </summary>
        public DateTime LastActiveScan { get; set; }

        public int DelDeploymentLogDays { get; set; }

        public int ScanHistoryDays { get; set; }

        /// <summary>
        /// Max and min rescan times bound ActiveScanningInterval; keep min at or below max when
        /// editing.
        /// </summary>
        public int ActiveScanningMaxRescanTime { get; set; }

        public int ActiveScanningMinRescanTime { get; set; }

        public int ActiveScanningInterval { get; set; }

        public bool ClearQueue { get; set; }

        public bool Mailserver { get; set; }

        public int Delconfigurationlogdays { get; set; }

        public int Delloginlogdays { get; set; }

        public int ProxyTimeout { get; set; }

        public bool DoFallbackScanning { get; set; }
        
        public bool AllowLsPushConfigDownload { get; set; }
        
        public bool IsPerformanceCounterTargetCreated { get; set; }

        /// <summary>
        /// This setting specifies the threshold for the Windows Cluster Log cleanup job.
        /// </summary>
        public int DelWindowsClusterLogsDays { get; set; }

        /// <summary>
        /// This setting specifies the threshold for the HyperV Log cleanup job.
        /// </summary>
        public int DelHyperVLogsDays { get; set; }
        
        public bool IsAssetRadarCompatible { get; set; }
        
        public DateTime? AssetRadarCompatibleLastScanned { get; set; }

        /// <summary>
        /// AssetRadarStatus as value
        /// 0 = disabled
        /// 1 = unknown (when not appliance) or enabled (when appliance)
        /// 2 = default port
        /// 3 = automatic port
        /// </summary>
        public int IsAssetRadarEnabled { get; set; }

        /// <summary>
        /// When true, the admin wants to poll for the Asset Radar compatibility right now.
        /// </summary>
        public bool CheckAssetRadarCompatibilityNow { get; set; }
        
        /// <summary>
        /// When true, the admin wants to install the driver as soon as possible.
        /// </summary>
        public bool InstallAssetRadarDriverNow { get; set; }

        /// <summary>
        /// Nullable, so a missing value differs from an explicit false.
        /// </summary>
        public bool? EnableAssetRecognition { get; set; }

        #region asset radar histories

        /// <summary>
        /// Whether or not to delete non active computers from IPScanHistory when nmap isn't accessible.
        /// </summary>
        public bool NonActiveAssetRadarComp { get; set; }

        /// <summary>
        /// Days for the NonActiveAssetRadarComp check
        /// </summary>
        public int NonActiveAssetRadarCompDays { get; set; }

        /// <summary>
        /// Whether or not to delete non active unknown computers from IPScanHistory when nmap isn't accessible.
        /// </summary>
        public bool NonActiveAssetRadarCompUnknownOnly { get; set; }

        /// <summary>
        /// Days for the NonActiveAssetRadarCompUnknownOnly check
        /// </summary>
        public int NonActiveAssetRadarCompUnknownOnlyDays { get; set; }

        /// <summary>
        /// Whether or not to delete computers from IPScanHistory without asset.
        /// </summary>
        public bool DelAssetRadarComp { get; set; }

        /// <summary>
        /// Days for the DelAssetRadarComp check
        /// </summary>
        public int DelAssetRadarDays { get; set; }

        /// <summary>
        /// Whether or not to delete unknown computers from IPScanHistory without asset.
        /// </summary>
        public bool DelAssetRadarCompUnknownOnly { get; set; }

        /// <summary>
        /// Days for the DelAssetRadarCompUnknownOnly check
        /// </summary>
        public int DelAssetRadarCompUnknownOnlyDays { get; set; }

        /// <summary>
        /// Days for the AssetRadarLogCleanup check
        /// </summary>
        public int DelAssetRadarLogDays { get; set; }
        
        /// <summary>
        /// Forwarded packet options are plain flags with no link to the history day counts above.
        /// </summary>
        public bool SupportDhcpRelay { get; set; }
        public bool SupportErspan { get; set; }
        public bool SupportUdpTunnel { get; set; }
        public bool CreateAssetsFromForwardedPackets { get; set; }
        public bool TriggerIpScanForForwardedPackets { get; set; }
        #endregion

        public int UniTableCleanupDays { get; set; }
        
        public int DelLapsDays { get; set; }
        
        /// <summary>
        /// Scan for AppLocker group members on computers.
        /// </summary>
        public bool SaddComp { get; set; }

        /// <summary>
        /// Scan for AppLocker group members on users.
        /// </summary>
        public bool SaddUser { get; set; }

        public bool ScanLastLogon { get; set; }

        public bool DelSccmComp { get; set; }
        
        public int DelSccmDataDays { get; set; }

        public int DelPerformanceCounterDays { get; set; }
        
        /// <summary>
        /// CloudId and Version are optional and may be null when not yet reported.
        /// </summary>
        public string? CloudId { get; set; }
        
        public string? Version { get; set; }

        /// <summary>
        /// Null means no limit was set, which differs from zero.
        /// </summary>
        public int? NumberOfDevicesToSetInterfaceAsUplink { get; set; }
        
        public bool HideIndirectlyConnectedDevices { get; set; }
        
        /// <summary>
        /// Remove IT asset uni's that are not linked to a software table.
        /// </summary>
        public bool CleanSoftwareUnis { get; set; }

        /// <summary>
        /// Remove IT asset uni's that are not linked to an AssetService table.
        /// </summary>
        public bool CleanAssetServiceUnis { get; set; }

        /// <summary>
        /// Remove IT asset uni's that are not linked to a BootConfiguration table.
        /// </summary>
        public bool CleanBootConfigurationUnis { get; set; }

        /// <summary>
        /// Remove IT asset uni's that are not linked to a ExtendedDisplayInfo table.
        /// </summary>
        public bool CleanExtendedDisplayUnis { get; set; }

        /// <summary>
        /// Remove IT asset uni's that are not linked to a WindowsFeature or SoftwareFeature table.
        /// </summary>
        public bool CleanFeatureUnis { get; set; }

        /// <summary>
        /// Remove IT asset uni's that are not linked to a UserGroup, AssetComputerGroup or UserComputerGroup table.
        /// </summary>
        public bool CleanGroupUnis { get; set; }

        /// <summary>
        /// Remove IT asset uni's that are not linked to a QuickFixEngineering table.
        /// </summary>
        public bool CleanQuickFixEngineeringUnis { get; set; }

        /// <summary>
        /// Remove IT asset uni's that are not linked to a SharedFolder table.
        /// </summary>
        public bool CleanShareUnis { get; set; }
        
        /// <summary>
        /// Remove IT asset uni's that are not linked to a Autorun table.
        /// </summary>
        public bool CleanAutorunUnis { get; set; }
        
        /// <summary>
        /// Remove IT asset uni's that are not linked to a Driver table.
        /// </summary>
        public bool CleanDriverUnis { get; set; }
        
        /// <summary>
        /// Scan for non-Windows devices in computer paths.
        /// </summary>
        public bool IgnoreNonWindowsForComputerPaths { get; set; }

        /// <summary>
        /// Whether security groups should be scanned
        /// </summary>
        public bool ScanSecurityGroups { get; set; }

        /// <summary>
        /// Whether cross-domain AD relations should be skipped.
        /// </summary>
        public bool SkipCrossDomainADRelations { get; set; }

        /// <summary>
        /// Whether unknow domain AD relations should be skipped.
        /// </summary>
        public bool SkipUnknownDomainADRelations { get; set; }

        /// <summary>
        /// Remove IoMt assets assets that have not been seen in a defined number of days.
        /// </summary>
        public bool IomtCleanup { get; set; }

        /// <summary>
        /// Remove IoMt assets assets that have not been seen in a defined number of days.
        /// </summary>
        public int IomtCleanupDays { get; set; }

        /// <summary>
        /// Written with its full namespace, so no using directive is needed here; null means no
        /// scan source was chosen.
        /// </summary>
        public Ralvorix.Service.Domain.Enums.ScannedBy? SetLastSeenForIndirectScans { get; set; }
    }
}
