/*
 * Scans the local Linux machine for the IInventoryComputer contract. Each scan builds a full
 * LinuxScanning object graph, in which each orchestrator wraps its commands, parsers and
 * validators. It then runs a local scan with file paths and item intervals read from the
 * configuration, and marks the result as a Linux scan. A few instances are shared across the
 * graph: one common commands validator, one system parser, and one SMBIOS parser and validator
 * pair. The configuration is the only state kept between calls, so it must be supplied at
 * construction.
 */
using System;
using System.Linq;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Server.Domain.Model;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Linux;
using Ralvorix.Scanning.Linux.Commands;
using Ralvorix.Scanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Scanning.Linux.Orchestrators;
using Ralvorix.Scanning.Linux.Orchestrators.Common;
using Ralvorix.Scanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Parsers.Common;
using Ralvorix.Scanning.Linux.Validators;
using Ralvorix.Scanning.Linux.WebCalls;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Domain.Scanning.Enums;
using ScanType = Ralvorix.Service.Domain.Scanning.Enums.ScanType;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.DateSources;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Commands.Common;
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.IScanning.Linux.Orchestrators.Common;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.IScanning.Linux.Parsers.Common;
using Ralvorix.IScanning.Linux.Validators;
using Ralvorix.IScanning.Linux.WebCalls;

namespace Ralvorix.Echo.Client.BL.Scanning.Model.Linux
{
    public class LinuxInventoryComputer : IInventoryComputer
    {
        private readonly IConfigSettings _configSettings;

        public LinuxInventoryComputer(IConfigSettings configSettings)
        {
            // Fails at construction on a null configuration, so a later scan cannot fail on a
            // missing settings object.
            _configSettings = configSettings ?? throw new ArgumentNullException(nameof(configSettings));
        }

        public IComputerScanResult ScanComputer()
        {
            // Only the overloads that take a DataSource can scan; this one always throws
            // NotSupportedException.
            throw new NotSupportedException();
        }

        public IComputerScanResult ScanComputer(DataSource dataSource)
        {
            return ScanComputerWithLinuxScanning(dataSource);
        }

        public IComputerScanResult ScanComputer(DataSource dataSource, DeprecatedDataSource deprecatedDataSource)
        {
            // Takes the same path as the one-argument overload; only dataSource is passed on.
            return ScanComputerWithLinuxScanning(dataSource);
        }

        /// <summary>
        /// Builds the scanning graph, reads the two configuration lists, runs ScanLinuxLocal, and
        /// stamps the result type before returning it.
        /// </summary>
        private IComputerScanResult ScanComputerWithLinuxScanning(DataSource dataSource)
        {
            // A new LinuxAsset is created on each call, so nothing from an earlier scan is carried
            // over in it.
            var linuxSettings = new LinuxAsset();

            // Kept in a variable because the same parser instance goes to both SystemCommands and
            // SystemWebCalls.
            SystemParser systemParser = new SystemParser();
            // A single instance is wrapped by every per-area validator below, so its behaviour
            // applies to all of them.
            var commonCommandsValidator = new CommonCommandsValidator();

            // This parser and the validator on the next line are shared by every
            // SmbiosCommandsCommon wrapper in the graph. Each orchestrator still gets its own
            // wrapper instance.
            var smbiosCommandsCommon = new SmbiosCommandsParsersCommon();
            var smbiosCommandsCommonValidator = new SmbiosCommandsCommonValidator(commonCommandsValidator);

            // The graph is rebuilt on each scan and nothing is cached. Arguments are positional,
            // so each orchestrator must stay in its constructor slot. SoftwareOrchestrator
            // receives its own FileInfoCommands, separate from the one given to
            // FileInfoOrchestrator. SystemCommands combines HAL, prtconf, machinfo and SMBIOS
            // commands. The software and BIOS parsers each get a DummyDateTimeService. The network
            // detection, user logon, baseboard, enclosure and memory commands get no validator,
            // and the SSH and DNS orchestrators take no dependencies.
            var linuxScanning = new LinuxScanning(
                new PciCardOrchestrator(
                    new PciCardCommands(
                        new PciCardParser(new PciCardParsersCommon()),
                        new PciCardCommandsValidator(commonCommandsValidator)
                    )
                ),
                new GraphicsCardOrchestrator(
                    new GraphicsCardCommands(
                        new GraphicsCardParser(new PciCardParsersCommon()),
                        new GraphicsCardCommandsValidator(commonCommandsValidator)
                    )
                ),
                new HardDiskOrchestrator(
                    new HardDiskCommands(
                        new HardDiskParser(),
                        new HardDiskCommandsValidator(commonCommandsValidator)
                    )
                ),
                new OpticalDriveOrchestrator(
                    new OpticalDriveCommands(
                        new OpticalDriveParser(new HalCommandParsersCommon()),
                        new HalCommandsCommon(),
                        new OpticalDriveCommandsValidator(commonCommandsValidator)
                    )
                ),
                new SoftwareOrchestrator(
                    new SoftwareCommands(
                        new SoftwareParser(new DummyDateTimeService()),
                        new SoftwareCommandsValidator(commonCommandsValidator)
                    ),
                    new FileInfoCommands(
                        new FileInfoParser(),
                        new FileInfoCommandsValidator(commonCommandsValidator)
                    )
                ),
                new VolumeOrchestrator(
                    new VolumeCommands(
                        new VolumeParser(new HalCommandParsersCommon()),
                        new HalCommandsCommon(),
                        new VolumeCommandsValidator(commonCommandsValidator)
                    )
                ),
                new SoundCardOrchestrator(
                    new SoundCardCommands(
                        new SoundCardParser(new HalCommandParsersCommon(), new PciCardParsersCommon()),
                        new HalCommandsCommon(),
                        new SoundCardCommandsValidator(commonCommandsValidator)
                    )
                ),
                new SystemOrchestrator(
                    new SystemCommands(
                        systemParser,
                        new HalCommandsCommon(),
                        new PrtconfCommandCommon(new ProcessorCommandsValidator(commonCommandsValidator)),
                        new MachinfoCommandCommon(new ProcessorCommandsValidator(commonCommandsValidator)),
                        new SmbiosCommandsCommon(smbiosCommandsCommon, smbiosCommandsCommonValidator),
                        new SystemCommandsValidator(commonCommandsValidator)),
                    new SystemWebCalls(systemParser)
                ),
                new NetworkDetectionOrchestrator(
                    new NetworkDetectionCommands(
                        new NetworkDetectionParser()
                    )
                ),
                new BaseboardOrchestrator(
                    new BaseboardCommands(
                        new SmbiosCommandsCommon(smbiosCommandsCommon, smbiosCommandsCommonValidator),
                        new BaseboardParser())
                ),
                new SmbiosCommandsOrchestrator(
                    new SmbiosCommandsCommon(smbiosCommandsCommon, smbiosCommandsCommonValidator)
                ),
                new BiosOrchestrator(
                    new BiosCommands(
                        new SmbiosCommandsCommon(smbiosCommandsCommon, smbiosCommandsCommonValidator),
                        new BiosParser(new DummyDateTimeService()),
                        commonCommandsValidator)
                ),
                new EnclosureOrchestrator(
                    new EnclosureCommands(
                        new SmbiosCommandsCommon(smbiosCommandsCommon, smbiosCommandsCommonValidator),
                        new EnclosureParser())
                ),
                new MemoryControllerOrchestrator(
                    new MemoryControllerCommands(
                        new SmbiosCommandsCommon(smbiosCommandsCommon, smbiosCommandsCommonValidator),
                        new MemoryControllerParser())
                ),
                new MemoryDeviceOrchestrator(
                    new MemoryDeviceCommands(
                        new SmbiosCommandsCommon(smbiosCommandsCommon, smbiosCommandsCommonValidator),
                        new MemoryDeviceParser())
                ),
                new MemoryModuleOrchestrator(
                    new MemoryModuleCommands(
                        new SmbiosCommandsCommon(smbiosCommandsCommon, smbiosCommandsCommonValidator),
                        new MemoryModuleParser())
                ),
                new ProcessorOrchestrator(
                    new ProcessorCommands(
                        new SmbiosCommandsCommon(smbiosCommandsCommon, smbiosCommandsCommonValidator),
                        new ProcessorParser(),
                        new PrtconfCommandCommon(new ProcessorCommandsValidator(commonCommandsValidator)),
                        new MachinfoCommandCommon(new ProcessorCommandsValidator(commonCommandsValidator)),
                        new ProcessorCommandsValidator(commonCommandsValidator)
                    )
                ),
                new FileInfoOrchestrator(
                    new FileInfoCommands(
                        new FileInfoParser(),
                        new FileInfoCommandsValidator(commonCommandsValidator)
                    )
                ),
                new UserOrchestrator(
                    new UserCommands(
                        new UserParser(),
                        new UserCommandsValidator(commonCommandsValidator)
                    )
                ),
                new GroupOrchestrator(
                    new GroupCommands(
                        new GroupParser(),
                        new GroupCommandsValidator(commonCommandsValidator)
                    )
                ),
                new UserLogonOrchestrator(
                    new UserLogonCommands(
                        new UserLogonParser()
                    )
                ),
                new SshOrchestrator(),
                new DnsOrchestrator()
            );

            // Select is deferred, so the configured paths are only enumerated when ScanLinuxLocal
            // iterates them.
            var linuxFileScanPaths = _configSettings.LinuxFileScanningPaths.Select(x => x.FilePath);
            // Keys are the interval type cast to int, and each value is the whole interval entry.
            // Two entries with the same type make ToDictionary throw ArgumentException, which
            // aborts the scan before anything runs.
            var itemIntervals = _configSettings.ScannedItemIntervals.ToDictionary(x => (int)x.ScannedItemIntervalType);
            // ScanType here resolves to the enum named in the using alias above. Every call from
            // this class requests a regular scan.
            var results = linuxScanning.ScanLinuxLocal(dataSource, linuxSettings, itemIntervals, ScanType.Regular,
                linuxFileScanPaths);
            // Overwrites whatever result type ScanLinuxLocal set, so callers always see this as a
            // Linux result.
            results.ScanType = ScanResultType.Linux;
            return results;
        }

        private static IComputerScanResult ScanComputerWithDeprecatedLinuxScanning(
            DeprecatedDataSource deprecatedDataSource)
        {
            var linuxSettings = new LinuxAsset();
            var scanLogger = new ScanLogger();
            var scanning = new DeprecatedLinuxScanning(deprecatedDataSource, scanLogger);
            DeprecatedLinuxScanResult results = scanning.ScanLinuxLocal(linuxSettings, ScanType.Regular);
            results.ScanResultType = ScanResultType.Linux;
            return results;
        }
    }
}
