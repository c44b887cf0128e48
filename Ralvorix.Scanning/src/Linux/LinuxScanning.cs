/*
 * Builds a LinuxScanResult for one host by calling one orchestrator per section over a shared
 * IDataSource. Scan first checks sudo, which only the SMBIOS tool lookup receives, then locates
 * that tool once. The located tool is passed to every SMBIOS-based section, and if the lookup
 * throws a LinuxException the scan goes on with null. Orchestrators receive the shared
 * SectionInfos list, whose timed entries are summed per wait-time type at the end. A null from any
 * list section leaves the result's existing value in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.IScanning.Linux.Orchestrators.Common;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Domain.Scanning.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux
{
    /// <summary>
    /// Runs every section orchestrator over one data source and gathers their answers in a
    /// LinuxScanResult. The SMBIOS tool is located once and handed to every SMBIOS section.
    /// </summary>
    public class LinuxScanning : ILinuxScanning
    {
        /// <summary>
        /// One orchestrator per section. All are required and set once in the constructor.
        /// </summary>
        private readonly IPciCardOrchestrator _pciCardOrchestrator;
        private readonly IGraphicsCardOrchestrator _graphicsCardOrchestrator;
        private readonly IHardDiskOrchestrator _hardDiskOrchestrator;
        private readonly IOpticalDriveOrchestrator _opticalDriveOrchestrator;
        private readonly ISoftwareOrchestrator _softwareOrchestrator;
        private readonly IVolumeOrchestrator _volumeOrchestrator;
        private readonly ISoundCardOrchestrator _soundCardOrchestrator;
        private readonly ISystemOrchestrator _systemOrchestrator;
        private readonly INetworkDetectionOrchestrator _networkDetectionOrchestrator;
        private readonly IBaseboardOrchestrator _baseboardOrchestrator;
        private readonly ISmbiosCommandsOrchestrator _smbiosCommandsOrchestrator;
        private readonly IBiosOrchestrator _biosOrchestrator;
        private readonly IEnclosureOrchestrator _enclosureOrchestrator;
        private readonly IMemoryControllerOrchestrator _memoryControllerOrchestrator;
        private readonly IMemoryDeviceOrchestrator _memoryDeviceOrchestrator;
        private readonly IMemoryModuleOrchestrator _memoryModuleOrchestrator;
        private readonly IProcessorOrchestrator _processorOrchestrator;
        private readonly IFileInfoOrchestrator _fileInfoOrchestrator;
        private readonly IUserOrchestrator _userOrchestrator;
        private readonly IGroupOrchestrator _groupOrchestrator;
        private readonly IUserLogonOrchestrator _userLogonOrchestrator;
        private readonly ISshOrchestrator _sshOrchestrator;
        private readonly IDnsOrchestrator _dnsOrchestrator;

        /// <summary>
        /// Every dependency is mandatory. A null throws ArgumentNullException naming the parameter,
        /// so incomplete wiring fails at construction, not partway through a scan.
        /// </summary>
        public LinuxScanning(IPciCardOrchestrator pciCardOrchestrator, IGraphicsCardOrchestrator graphicsCardOrchestrator,
            IHardDiskOrchestrator hardDiskOrchestrator, IOpticalDriveOrchestrator opticalDriveOrchestrator,
            ISoftwareOrchestrator softwareOrchestrator, IVolumeOrchestrator volumeOrchestrator,
            ISoundCardOrchestrator soundCardOrchestrator, ISystemOrchestrator systemOrchestrator,
            INetworkDetectionOrchestrator networkDetectionOrchestrator, IBaseboardOrchestrator baseboardOrchestrator,
            ISmbiosCommandsOrchestrator smbiosCommandsOrchestrator, IBiosOrchestrator biosOrchestrator,
            IEnclosureOrchestrator enclosureOrchestrator, IMemoryControllerOrchestrator memoryControllerOrchestrator,
            IMemoryDeviceOrchestrator memoryDeviceOrchestrator, IMemoryModuleOrchestrator memoryModuleOrchestrator,
            IProcessorOrchestrator processorOrchestrator, IFileInfoOrchestrator fileInfoOrchestrator,
            IUserOrchestrator userOrchestrator, IGroupOrchestrator groupOrchestrator,
            IUserLogonOrchestrator userLogonOrchestrator, ISshOrchestrator sshOrchestrator, IDnsOrchestrator dnsOrchestrator)
        {
            _pciCardOrchestrator = pciCardOrchestrator ?? throw new ArgumentNullException(nameof(pciCardOrchestrator));
            _graphicsCardOrchestrator = graphicsCardOrchestrator ?? throw new ArgumentNullException(nameof(graphicsCardOrchestrator));
            _hardDiskOrchestrator = hardDiskOrchestrator ?? throw new ArgumentNullException(nameof(hardDiskOrchestrator));
            _opticalDriveOrchestrator = opticalDriveOrchestrator ?? throw new ArgumentNullException(nameof(opticalDriveOrchestrator));
            _softwareOrchestrator = softwareOrchestrator ?? throw new ArgumentNullException(nameof(softwareOrchestrator));
            _volumeOrchestrator = volumeOrchestrator ?? throw new ArgumentNullException(nameof(volumeOrchestrator));
            _soundCardOrchestrator = soundCardOrchestrator ?? throw new ArgumentNullException(nameof(soundCardOrchestrator));
            _systemOrchestrator = systemOrchestrator ?? throw new ArgumentNullException(nameof(systemOrchestrator));
            _networkDetectionOrchestrator = networkDetectionOrchestrator ?? throw new ArgumentNullException(nameof(networkDetectionOrchestrator));
            _baseboardOrchestrator = baseboardOrchestrator ?? throw new ArgumentNullException(nameof(baseboardOrchestrator));
            _smbiosCommandsOrchestrator = smbiosCommandsOrchestrator ?? throw new ArgumentNullException(nameof(smbiosCommandsOrchestrator));
            _biosOrchestrator = biosOrchestrator ?? throw new ArgumentNullException(nameof(biosOrchestrator));
            _enclosureOrchestrator = enclosureOrchestrator ?? throw new ArgumentNullException(nameof(enclosureOrchestrator));
            _memoryControllerOrchestrator = memoryControllerOrchestrator ?? throw new ArgumentNullException(nameof(memoryControllerOrchestrator));
            _memoryDeviceOrchestrator = memoryDeviceOrchestrator ?? throw new ArgumentNullException(nameof(memoryDeviceOrchestrator));
            _memoryModuleOrchestrator = memoryModuleOrchestrator ?? throw new ArgumentNullException(nameof(memoryModuleOrchestrator));
            _processorOrchestrator = processorOrchestrator ?? throw new ArgumentNullException(nameof(processorOrchestrator));
            _fileInfoOrchestrator = fileInfoOrchestrator ?? throw new ArgumentNullException(nameof(fileInfoOrchestrator));
            _userOrchestrator = userOrchestrator ?? throw new ArgumentNullException(nameof(userOrchestrator));
            _groupOrchestrator = groupOrchestrator ?? throw new ArgumentNullException(nameof(groupOrchestrator));
            _userLogonOrchestrator = userLogonOrchestrator ?? throw new ArgumentNullException(nameof(userLogonOrchestrator));
            _sshOrchestrator = sshOrchestrator ?? throw new ArgumentNullException(nameof(sshOrchestrator));
            _dnsOrchestrator = dnsOrchestrator ?? throw new ArgumentNullException(nameof(dnsOrchestrator));
        }

        /// <summary>
        /// Passes the caller's interval map straight to Scan. With the default null map, every
        /// optional section runs.
        /// </summary>
        public LinuxScanResult ScanLinuxLocal(IDataSource dataSource, ILinux asset, Dictionary<int, ScannedItemInterval> linuxScanIntervalWaitTimeFields = null, ScanType scanType = ScanType.NonForce, IEnumerable<string> fileScanningPaths = null)
        {
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Info, $"Starting local Linux scan ({scanType})");
            return Scan(dataSource, asset, linuxScanIntervalWaitTimeFields, fileScanningPaths);
        }

        /// <summary>
        /// The remote form: the interval map comes from the callback, and the SSH server and DNS
        /// name of the device are added.
        /// </summary>
        public LinuxScanResult ScanLinux(IDataSource dataSource, ILinux device, Func<ILinux, string, LinkedList<string>, Dictionary<int, ScannedItemInterval>> getLinuxScanIntervalWaitTimeFields = null, ScanType scanType = ScanType.NonForce, IEnumerable<string> fileScanningPaths = null, string serverName = "")
        {
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Info, $"Starting Linux scan of {device.IpAddress} ({scanType})");
            // Any messages the callback adds to this list are logged at Debug once it returns.
            var messages = new LinkedList<string>();
            // Without a callback, intervals stays null, and IsToScan then treats every gated
            // section as due.
            var intervals = getLinuxScanIntervalWaitTimeFields?.Invoke(device, serverName, messages);
            foreach (var message in messages)
            {
                Logger.LogSection(LogSection.LinuxScanning, LogLevel.Debug, message);
            }

            // SSH and DNS are looked up after the full scan, from the device's address, port and
            // the server name instead of the data source.
            var result = Scan(dataSource, device, intervals, fileScanningPaths);
            result.SshServer = _sshOrchestrator.GetSshServer(device.IpAddress, device.SshPort);
            result.DnsName = _dnsOrchestrator.GetDnsName(device, serverName);
            return result;
        }

        /// <summary>
        /// A light probe that asks only for hostname, OS release and one MAC address. It makes no
        /// sudo or SMBIOS checks and leaves SectionInfos untouched.
        /// </summary>
        public LinuxScanResult GetDeviceIdentificationInfo(IDataSource dataSource, ILinux device)
        {
            var result = new LinuxScanResult { IpAddress = device.IpAddress };
            result.System.NetworkNodeHostname = _systemOrchestrator.GetHostname(dataSource);
            result.System.OsRelease = _systemOrchestrator.GetOsRelease(dataSource);
            result.AssetName = result.System.NetworkNodeHostname;
            var macAddress = _networkDetectionOrchestrator.GetMacAddress(dataSource, device);
            // A blank MAC is not added, so MacAddresses may come back empty.
            if (!string.IsNullOrWhiteSpace(macAddress))
            {
                result.MacAddresses.AddLast(macAddress);
            }

            return result;
        }

        private LinuxScanResult Scan(IDataSource dataSource, ILinux device, Dictionary<int, ScannedItemInterval> intervals, IEnumerable<string> fileScanningPaths)
        {
            var result = new LinuxScanResult { IpAddress = device.IpAddress };
            // Every orchestrator below receives this list. Before returning, entries with a
            // WaitTimeType are totalled per type. For example, two UnixSoftware entries of 3 and 5
            // give one LinuxLastScanInfo of 8, while untyped entries are left out.
            var sections = result.SectionInfos;
            // Checked first because the SMBIOS tool lookup that follows takes the answer.
            var sudo = _systemOrchestrator.CanUseSudo(dataSource);

            // Stays null if the lookup throws. Every SMBIOS-based orchestrator below then receives
            // null.
            SmbiosCommandsInfo smbiosCommandsInfo = null;
            try
            {
                smbiosCommandsInfo = _smbiosCommandsOrchestrator.GetSmbiosCommandInfo(dataSource, device.IsSolaris, sudo);
            }
            catch (LinuxException exception)
            {
                // Without the tool the SMBIOS sections stay empty; the flag tells when that is why.
                Logger.LogSection(LogSection.LinuxScanning, LogLevel.Info, exception.Message);
                // The flag is set only for a command-not-found failure on a host that is not
                // Solaris. For example, a missing tool on Linux gives true, while any other
                // LinuxException or a Solaris host gives false.
                result.DmidecodeNotInstalled = !device.IsSolaris && exception is LinuxCommandNotFoundException;
            }

            // System is assigned outright, with no ?? fallback, and the hostname is read from it
            // right after. GetSystemInfo must therefore return an object.
            result.System = _systemOrchestrator.GetSystemInfo(dataSource, device, smbiosCommandsInfo, sections);
            result.Uptime = _systemOrchestrator.GetUptime(dataSource);
            result.AssetName = result.System.NetworkNodeHostname;

            // From here on, ?? keeps the result's own default whenever an orchestrator returns
            // null.
            result.PciCards = _pciCardOrchestrator.GetPciCardsInfo(dataSource, device.IsAix, sections) ?? result.PciCards;
            result.GraphicsCards = _graphicsCardOrchestrator.GetGraphicCardsInfo(dataSource, sections) ?? result.GraphicsCards;
            result.HardDisks = _hardDiskOrchestrator.GetHardDisksInfo(dataSource, sections) ?? result.HardDisks;
            result.PhysicalHardDisks = _hardDiskOrchestrator.GetPhysicalHardDisksInfo(dataSource, sections) ?? result.PhysicalHardDisks;
            result.OpticalDrives = _opticalDriveOrchestrator.GetOpticalDrivesInfo(dataSource, sections) ?? result.OpticalDrives;
            // Software is gated by its interval entry. The result itself is passed in along with
            // the data source.
            if (IsToScan(intervals, WaitTimeType.UnixSoftware))
            {
                result.Software = _softwareOrchestrator.GetSoftwareInfo(dataSource, device.IsSolaris, device.IsAix, result, sections) ?? result.Software;
            }

            result.Volumes = _volumeOrchestrator.GetVolumesInfo(dataSource, sections) ?? result.Volumes;
            result.VolumeGroups = _volumeOrchestrator.GetVolumeGroupsInfo(dataSource, sections) ?? result.VolumeGroups;
            result.SoundCards = _soundCardOrchestrator.GetSoundCardsInfo(dataSource, sections) ?? result.SoundCards;

            result.NetworkDetections = _networkDetectionOrchestrator.GetNetworkDetectionsInfo(dataSource, sections) ?? result.NetworkDetections;
            // The gateway mapping is given result.NetworkDetections after the ?? fallback, so it
            // must run after the line above.
            result.DefaultGatewayScanned = _networkDetectionOrchestrator.GetAndMapDefaultGateway(dataSource, result.NetworkDetections);
            // Adds each non-blank MAC once. For example, interfaces with MACs A, A, blank and B
            // add only A and B.
            foreach (var mac in result.NetworkDetections.Select(n => n.Mac).Where(m => !string.IsNullOrWhiteSpace(m)).Distinct())
            {
                result.MacAddresses.AddLast(mac);
            }

            // The SMBIOS-based sections get smbiosCommandsInfo, which is null when the tool lookup
            // failed.
            result.Baseboard = _baseboardOrchestrator.GetBaseBoardInfo(dataSource, device.IsSolaris, smbiosCommandsInfo, sections) ?? result.Baseboard;
            result.Bios = _biosOrchestrator.GetBiosInfo(dataSource, device.IsSolaris, device.IsAix, smbiosCommandsInfo, sections) ?? result.Bios;
            result.Enclosure = _enclosureOrchestrator.GetEnclosureInfo(dataSource, device.IsSolaris, smbiosCommandsInfo, sections) ?? result.Enclosure;
            result.MemoryController = _memoryControllerOrchestrator.GetMemoryControllerInfo(dataSource, device.IsSolaris, smbiosCommandsInfo, sections) ?? result.MemoryController;
            result.MemoryDevices = _memoryDeviceOrchestrator.GetMemoryDevicesInfo(dataSource, device.IsSolaris, smbiosCommandsInfo, sections) ?? result.MemoryDevices;
            result.MemoryModules = _memoryModuleOrchestrator.GetMemoryModulesInfo(dataSource, device.IsSolaris, smbiosCommandsInfo, sections) ?? result.MemoryModules;
            // A single interval entry gates both processor lists.
            if (IsToScan(intervals, WaitTimeType.UnixProcessors))
            {
                result.PhysicalProcessors = _processorOrchestrator.GetPhysicalProcessorsInfo(dataSource, device.IsAix, sections) ?? result.PhysicalProcessors;
                result.Processors = _processorOrchestrator.GetProcessorsInfo(dataSource, device.IsSolaris, smbiosCommandsInfo, sections) ?? result.Processors;
            }

            // File info needs both a path list and a due interval. Null paths skip it whatever the
            // interval says.
            if (fileScanningPaths != null && IsToScan(intervals, WaitTimeType.ToFileInfo))
            {
                result.FileInfos = _fileInfoOrchestrator.GetFileInfo(dataSource, fileScanningPaths, sections) ?? result.FileInfos;
            }

            // Users, groups and logons have no interval gate and run on every scan.
            result.Users = _userOrchestrator.GetUsersInfo(dataSource, sections) ?? result.Users;
            result.Groups = _groupOrchestrator.GetGroupsInfo(dataSource, sections) ?? result.Groups;
            result.UserLogons = _userLogonOrchestrator.GetUserLogonsInfo(dataSource, sections) ?? result.UserLogons;

            // One total per wait-time type, summed over the sections that carry it.
            result.LastScanInfos = sections.Where(s => s.WaitTimeType.HasValue)
                .GroupBy(s => s.WaitTimeType.Value)
                .Select(g => new LinuxLastScanInfo { WaitTimeType = g.Key, ScanTimeTotal = g.Sum(s => s.SectionScanTime) })
                .ToList();
            return result;
        }

        /// <summary>
        /// A section runs unless its interval is set to DoNotScan or NotAvailable; without a map or
        /// an entry for it, it runs.
        /// </summary>
        private static bool IsToScan(Dictionary<int, ScannedItemInterval> intervals, WaitTimeType waitTimeType)
        {
            // The map is keyed by the enum's int value, hence the cast. For example, a null map
            // gives true, and a map without a UnixProcessors key also gives true.
            if (intervals == null || !intervals.TryGetValue((int)waitTimeType, out var interval))
            {
                return true;
            }

            // Only Mode is read. For example, DoNotScan gives false, and any mode other than the
            // two listed gives true.
            return interval.Mode != ScanItemMode.DoNotScan && interval.Mode != ScanItemMode.NotAvailable;
        }
    }
}
