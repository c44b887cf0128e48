/*
 * Gathers the Linux system section of a scan: uname fields, OS release, OEM manufacturer, model,
 * serial, SMBIOS extras, total memory and firmware. Hostname, uptime and sudo checks are also
 * offered on their own. Most values come from a chain of commands tried in order, where a later
 * command runs only while the result so far is null or empty (zero for uptime). GetSystemInfo
 * times GetSystem, records the section, and then folds the found serial into the device. GetSystem
 * fetches the SMBIOS data and the HAL udi once and passes them to the manufacturer, model and
 * serial lookups.
 */
using System;
using System.Collections.Generic;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.IScanning.Linux.Resources;
using Ralvorix.IScanning.Linux.WebCalls;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Dto;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    public class SystemOrchestrator : ISystemOrchestrator
    {
        private readonly ISystemCommands _systemCommands;
        /// <summary>
        /// Used only by GetTotalMemory, as the final fallback after every command source.
        /// </summary>
        private readonly ISystemWebCalls _systemWebCalls;

        public SystemOrchestrator(ISystemCommands systemCommands, ISystemWebCalls systemWebClient)
        {
            // Both dependencies are required, so a missing one fails at construction rather than
            // partway through a scan.
            _systemCommands = systemCommands ?? throw new ArgumentNullException(nameof(systemCommands));
            _systemWebCalls = systemWebClient ?? throw new ArgumentNullException(nameof(systemWebClient));
        }

        /// <summary>
        /// device must be non-null: GetSystem reads device.IsSolaris and this method writes
        /// device.SerialNumber. A null smbiosCommandsInfo is allowed and leaves the SMBIOS-only
        /// fields null.
        /// </summary>
        public LinuxSystem GetSystemInfo(IDataSource dataSource, ILinux device, SmbiosCommandsInfo smbiosCommandsInfo, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting System information...");

            var linuxSectionInfo = new LinuxSectionInfo(LinuxSection.System);
            var chronometer = new ExecutionChronometer();
            var system = chronometer.MeasureExecutionDuration(() => GetSystem(dataSource, device, smbiosCommandsInfo));

            linuxSectionInfo.SectionScanned = true;
            linuxSectionInfo.SectionScanTime = chronometer.GetElapsedTimeInSeconds();
            // A null list skips the record without affecting the returned system.
            sectionInfos?.Add(linuxSectionInfo);

            // Runs after the chronometer stops, so it is not part of the recorded scan time. The
            // device's existing serial is passed to Coalesce first and the scanned serial second.
            device.SerialNumber = MyStrings.Coalesce(device.SerialNumber, system.Serial);

            return system;
        }

        private LinuxSystem GetSystem(IDataSource ds, ILinux device, SmbiosCommandsInfo smbiosCommandsInfo)
        {
            var system = new LinuxSystem();

            // The uname-based fields must be filled before the OsRelease line, because its
            // fallback reads OperatingSystem and KernelName.
            system.NetworkNodeHostname = GetNetworkNodeHostname(ds);
            system.KernelName = GetKernelName(ds);
            system.KernelRelease = GetKernelRelease(ds);
            system.KernelVersion = GetKernelVersion(ds);
            system.MachineHardwareName = GetMachineHardwareName(ds);
            system.ProcessorType = GetProcessorType(ds);
            system.HardwarePlatform = GetHardwarePlatform(ds);
            system.OperatingSystem = GetOperatingSystem(ds);
            // ?? replaces only null, so an empty string from GetOsRelease is kept. If GetOsRelease
            // and OperatingSystem are both null, KernelName is used.
            system.OsRelease = GetOsRelease(ds) ?? system.OperatingSystem ?? system.KernelName;

            // Fetched once here and shared by the manufacturer, model and serial lookups instead
            // of being rerun for each.
            var systemInfoFromSmbiosCommands = GetSystemInfoFromSmbiosCommands(ds, device.IsSolaris, smbiosCommandsInfo);
            var systemUdiFromHal = GetSystemUdiFromHal(ds);

            system.Manufacturer = GetPcManufacturer(ds, systemInfoFromSmbiosCommands, systemUdiFromHal);
            system.Model = GetModel(ds, systemInfoFromSmbiosCommands, systemUdiFromHal);
            system.Serial = GetSerial(ds, systemInfoFromSmbiosCommands, systemUdiFromHal, smbiosCommandsInfo);

            // These four fields come only from SMBIOS and stay null when that lookup returned
            // null.
            system.Version = systemInfoFromSmbiosCommands?.Version;
            system.Uuid = systemInfoFromSmbiosCommands?.Uuid;
            system.SystemSku = systemInfoFromSmbiosCommands?.SystemSku;
            system.WakeupTime = systemInfoFromSmbiosCommands?.WakeupTime;

            // device is passed so GetTotalMemory can check its HTTP title for the management-plane
            // case.
            system.TotalMemory = GetTotalMemory(ds, device);
            system.Firmware = GetFirmware(ds);

            return system;
        }

        public string GetHostname(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting hostname...");

            return _systemCommands.GetHostnameWithHostname(dataSource);
        }

        public long GetUptime(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting hostname...");

            var uptime = _systemCommands.GetUptimeWithCatProcUptime(dataSource);

            // A zero from the first source is treated as a failure, and the second command is
            // tried.
            if (uptime == 0) uptime = _systemCommands.GetUptimeWithUptime(dataSource);

            return uptime;
        }

        /// <summary>
        /// Returns true only when sudo is both available and usable. Any exception is logged as an
        /// error and yields false; if IsSudoAvailable throws, IsSudoUsable is never run.
        /// </summary>
        public bool CanUseSudo(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting sudo privileges...");

            try
            {
                var sudoIsAvailable = _systemCommands.IsSudoAvailable(dataSource);

                Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting sudo nopasswd privileges...");

                var sudoIsUsable = _systemCommands.IsSudoUsable(dataSource);

                // Both values are already computed, so the non-short-circuit & only combines them.
                return sudoIsAvailable & sudoIsUsable;
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.LinuxSection, LogLevel.Error, exception, "Sudo command is not available; reason: " + exception.Message);
                return false;
            }
        }

        private string GetNetworkNodeHostname(IDataSource ds)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting network node hostname...");

            return _systemCommands.GetNetworkNodeHostnameWithUnameN(ds);
        }

        private string GetKernelName(IDataSource ds)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting kernel name...");

            return _systemCommands.GetKernelNameWithUnameS(ds);
        }

        private string GetKernelRelease(IDataSource ds)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting kernel release...");

            return _systemCommands.GetKernelReleaseWithUnameR(ds);
        }

        private string GetKernelVersion(IDataSource ds)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting kernel version...");

            return _systemCommands.GetKernelVersionWithUnameV(ds);
        }

        private string GetMachineHardwareName(IDataSource ds)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting machine hardware name...");

            return _systemCommands.GetMachineHardwareNameWithUnameM(ds);
        }

        private string GetProcessorType(IDataSource ds)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting processor type...");

            return _systemCommands.GetProcessorTypeWithUnameP(ds);
        }

        private string GetHardwarePlatform(IDataSource ds)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting hardware platform...");

            return _systemCommands.GetHardwarePlatformWithUnameI(ds);
        }

        private string GetOperatingSystem(IDataSource ds)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting kernel release...");

            return _systemCommands.GetOperatingSystemWithUnameO(ds);
        }

        public string GetOsRelease(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting OS release...");

            // etcVersion is read once and passed to the first two strategies; the later two do not
            // take it.
            var etcVersion = _systemCommands.GetVersionWithCatEtcVersion(dataSource);
            var osRelease = _systemCommands.GetOsReleaseWithCatEtcRelease(dataSource, etcVersion);
            // Each fallback runs only when every earlier strategy gave null or empty, so the first
            // non-empty answer wins.
            if (string.IsNullOrEmpty(osRelease)) osRelease = _systemCommands.GetOsReleaseWithHostnamectl(dataSource, etcVersion);
            if (string.IsNullOrEmpty(osRelease)) osRelease = _systemCommands.GetOsReleaseWithCatEtcRedhatRelease(dataSource);
            if (string.IsNullOrEmpty(osRelease)) osRelease = _systemCommands.GetOsReleaseWithOslevelR(dataSource);

            return osRelease;
        }

        public SmbiosCommandsSystemDto GetSystemInfoFromSmbiosCommands(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting dmidecode information...");

            // A null info returns null, which makes the SMBIOS-derived fields null and sends the
            // manufacturer lookup to HAL.
            if (smbiosCommandsInfo == null) return null;

            // isSolaris picks the smbios command; every other device uses the dmidecode command.
            // Both receive the same info.
            return isSolaris ? _systemCommands.GetSystemInfoWithSmbios(dataSource, smbiosCommandsInfo) : _systemCommands.GetSystemInfoWithDmidecode(dataSource, smbiosCommandsInfo);
        }

        public string GetSystemUdiFromHal(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting HAL udi for machine...");

            // A null udi here turns off the HAL branches in GetPcManufacturer, GetModel and
            // GetSerial.
            if (!_systemCommands.IsHalAvailable(dataSource)) return null;

            return _systemCommands.GetSystemUdiFromHal(dataSource);
        }

        public string GetPcManufacturer(IDataSource dataSource, SmbiosCommandsSystemDto systemInfoFromSmbiosCommands, string systemUdiFromHal)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting computer OEM manufacturer...");

            var pcManufacturer = systemInfoFromSmbiosCommands?.Manufacturer;

            // HAL is consulted only when SMBIOS gave no manufacturer and a udi exists; a non-empty
            // SMBIOS value is kept as is.
            if (string.IsNullOrEmpty(pcManufacturer) && !string.IsNullOrEmpty(systemUdiFromHal))
            {
                Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting pc manufacturer with hal commands...");
                pcManufacturer = _systemCommands.GetPcManufacturerWithHal(dataSource, systemUdiFromHal);
            }

            return pcManufacturer;
        }

        public string GetModel(IDataSource dataSource, SmbiosCommandsSystemDto systemInfoFromSmbiosCommands, string systemUdiFromHal)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting computer OEM model...");

            var model = systemInfoFromSmbiosCommands?.Model;

            // Unlike the manufacturer, the HAL model replaces the SMBIOS model whenever a udi
            // exists. With SMBIOS model "X", a udi present and HAL returning empty, "X" is lost
            // and the prtconf chain runs.
            if (!string.IsNullOrEmpty(systemUdiFromHal)) model = _systemCommands.GetModelWithHal(dataSource, systemUdiFromHal);
            if (string.IsNullOrEmpty(model)) model = _systemCommands.GetModelWithPrtconf(dataSource);
            if (string.IsNullOrEmpty(model)) model = _systemCommands.GetModelWithUsrSbinPrtconf(dataSource);
            if (string.IsNullOrEmpty(model)) model = _systemCommands.GetModelWithPrtdiagV(dataSource);
            if (string.IsNullOrEmpty(model)) model = _systemCommands.GetModelWithUsrSbinPrtdiagV(dataSource);
            if (string.IsNullOrEmpty(model)) model = _systemCommands.GetModelWithUsrContribBinMachinfo(dataSource);

            return model;
        }

        public string GetSerial(IDataSource dataSource, SmbiosCommandsSystemDto systemInfoFromSmbiosCommands, string systemUdiFromHal,
            SmbiosCommandsInfo smbiosCommandsInfo)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting computer serial...");

            var serial = systemInfoFromSmbiosCommands?.Serial;

            // Same override as the model: a present udi replaces the SMBIOS serial with the HAL
            // value before the empty-checks run.
            if (!string.IsNullOrEmpty(systemUdiFromHal)) serial = _systemCommands.GetSerialWithHal(dataSource, systemUdiFromHal);
            if (string.IsNullOrEmpty(serial)) serial = _systemCommands.GetSerialWithPrtconf(dataSource);
            if (string.IsNullOrEmpty(serial)) serial = _systemCommands.GetSerialWithUsrSbinPrtconf(dataSource);
            if (string.IsNullOrEmpty(serial)) serial = _systemCommands.GetSerialWithUsrSbinEeprom(dataSource);
            if (string.IsNullOrEmpty(serial)) serial = _systemCommands.GetSerialWithUsrContribBinMachinfo(dataSource);
            if (string.IsNullOrEmpty(serial)) serial = _systemCommands.GetSerialWithLshal(dataSource);
            // The dmidecode fallback runs last and only when a DmidecodeCommandPath is known; ?.
            // covers a null smbiosCommandsInfo.
            if (string.IsNullOrEmpty(serial) && !string.IsNullOrEmpty(smbiosCommandsInfo?.DmidecodeCommandPath))
                serial = _systemCommands.GetSerialWithDmidecodeSysSerialNumber(dataSource, smbiosCommandsInfo.DmidecodeCommandPath);

            return serial;
        }

        public string GetTotalMemory(IDataSource dataSource, ILinux device)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting computer total memory...");

            // The command sources are tried in order, each only while the value is still null or
            // empty.
            var totalMemory = _systemCommands.GetTotalMemoryWithCatProcMeminfo(dataSource);
            if (string.IsNullOrEmpty(totalMemory)) totalMemory = _systemCommands.GetTotalMemoryWithSystctlHwPhysmem(dataSource);
            if (string.IsNullOrEmpty(totalMemory)) totalMemory = _systemCommands.GetTotalMemoryWithPrtconf(dataSource);
            if (string.IsNullOrEmpty(totalMemory)) totalMemory = _systemCommands.GetTotalMemoryWithUsrSbinPrtconf(dataSource);
            if (string.IsNullOrEmpty(totalMemory)) totalMemory = _systemCommands.GetTotalMemoryWithUsrContribBinMachinfo(dataSource);

            // A management-plane device forces the xl info value even over a memory figure already
            // found. If /proc/meminfo gave a value but the title matches, xl info replaces it, and
            // an empty result from xl info then falls through to the web call.
            if (string.IsNullOrEmpty(totalMemory) || IsManagementPlane(device))
                totalMemory = _systemCommands.GetTotalMemoryWithXlInfo(dataSource);
            // The host RRD web call is the last resort and runs only when every command source
            // left the value empty.
            if (string.IsNullOrEmpty(totalMemory)) totalMemory = _systemWebCalls.GetTotalMemoryWithHostRrd(dataSource);

            return totalMemory;
        }

        public string GetFirmware(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.LinuxSection, LogLevel.Debug, "Getting computer firmware...");

            // Tries prtconf and then /usr/sbin/prtconf, returning whatever the second gave if the
            // first was null or empty.
            var oemFirmware = _systemCommands.GetFirmwareWithPrtconf(dataSource);
            if (string.IsNullOrEmpty(oemFirmware)) oemFirmware = _systemCommands.GetFirmwareWithUsrSbinPrtconf(dataSource);

            return oemFirmware;
        }

        // Checks whether the HTTP title contains the text "VMware Platform" or "VMware Appliance".
        private bool IsManagementPlane(ILinux device)
        {
            // A null or empty title returns false before any Contains call is made.
            return !string.IsNullOrEmpty(device.HttpTitle) &&
                   (device.HttpTitle.CaseInsensitiveContains(LinuxResources.WithHostRrd_VMware_Platform) ||
                    device.HttpTitle.CaseInsensitiveContains(LinuxResources.WithHostRrd_VMware_Appliance));
        }
    }
}
