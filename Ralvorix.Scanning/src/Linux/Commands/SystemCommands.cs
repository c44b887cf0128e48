/*
 * Collects facts about a host by running shell commands through an IDataSource and turning their
 * text output into strings, a long, or a DTO. Most methods follow one shape: write an entry marker
 * to the log, run a command or ask a shared helper for its output, clean the text, validate it,
 * log it, and hand it to ISystemParser. Any exception in those methods is logged and becomes null,
 * or 0 for uptime. Several methods are alternative sources for the same fact (uname, /etc files,
 * hostnamectl, HAL, prtconf, prtdiag, eeprom, machinfo, sysctl, xl, smbios, dmidecode), so a null
 * from one still leaves the others to try. The HAL property lookups take a UDI string, and two
 * OS-release lookups take a version string read from /etc/version. The availability and sudo
 * checks let exceptions escape and never return false.
 */
namespace Ralvorix.Scanning.Linux.Commands;

using System;
using Service.Domain.Linux;
using Service.Domain.Linux.Dto;
using Service.Domain.Linux.Enums;
using Service.Logging;
using Service.Utilities.DataSource;
using Service.Utilities.Exceptions;
using IScanning.Linux.Commands;
using IScanning.Linux.Commands.Common;
using IScanning.Linux.Parsers;
using Scanning.Linux.Commands.Common;
using Scanning.Linux.Exceptions;
using Scanning.Linux.IValidators;

public partial class SystemCommands : ISystemCommands
{
    /// <summary>
    /// Turns cleaned command output into the values these methods return. Lookups that hand back
    /// plain command text call its TrimTrailingNewline instead of a format-specific parse.
    /// GetOsReleaseWithCatEtcRedhatRelease, IsHalAvailable and the two sudo checks do not use it.
    /// </summary>
    private readonly ISystemParser systemParser;
    /// <summary>
    /// Used only by IsHalAvailable, which forwards to it without catching anything.
    /// </summary>
    private readonly IHalCommandsCommon halCommandsCommon;
    /// <summary>
    /// Supplies prtconf text for the model, serial, total-memory and firmware lookups through
    /// GetPrtconfData or GetUsrSbinPrtconfData. This class parses whatever text those calls return,
    /// without cleaning or validating it again.
    /// </summary>
    private readonly IPrtconfCommandCommon prtconfCommandCommon;
    /// <summary>
    /// Supplies machinfo text for the model, serial and total-memory lookups through
    /// GetUsrContribBinMachinfoData. Its output is passed to the parser as given.
    /// </summary>
    private readonly IMachinfoCommandCommon machinfoCommandCommon;
    /// <summary>
    /// Runs the SMBIOS-style tools for GetSystemInfoWithSmbios and GetSystemInfoWithDmidecode,
    /// taking a tool path, a DMI type and a sudo flag.
    /// </summary>
    private readonly ISmbiosCommandsCommon smbiosCommandsCommon;
    /// <summary>
    /// Checks whole command results, meaning the object RunCommand returns rather than only its
    /// text. No return value of these Validate calls is ever read, so a rejection can only surface
    /// as an exception.
    /// </summary>
    private readonly ISystemCommandsValidator systemCommandsValidator;

    /// <summary>
    /// All six collaborators are checked here. A missing one fails at construction with an
    /// exception naming the parameter, instead of failing later as a null dereference inside a
    /// lookup.
    /// </summary>
    public SystemCommands(ISystemParser systemParser, IHalCommandsCommon halCommandsCommon, IPrtconfCommandCommon prtconfCommandCommon, IMachinfoCommandCommon machinfoCommandCommon, ISmbiosCommandsCommon smbiosCommandsCommon, ISystemCommandsValidator systemCommandsValidator)
    {
        this.systemParser = systemParser ?? throw new ArgumentNullException(nameof(systemParser));
        this.halCommandsCommon = halCommandsCommon ?? throw new ArgumentNullException(nameof(halCommandsCommon));
        this.prtconfCommandCommon = prtconfCommandCommon ?? throw new ArgumentNullException(nameof(prtconfCommandCommon));
        this.machinfoCommandCommon = machinfoCommandCommon ?? throw new ArgumentException(nameof(machinfoCommandCommon));
        this.smbiosCommandsCommon = smbiosCommandsCommon ?? throw new ArgumentNullException(nameof(smbiosCommandsCommon));
        this.systemCommandsValidator = systemCommandsValidator ?? throw new ArgumentNullException(nameof(systemCommandsValidator));
    }

    /// <summary>
    /// Returns the node name that the log labels as uname -n output, or null on any failure. Most
    /// lookups below follow the same template: run the command, overwrite its Output with cleaned
    /// text, validate the whole result, log, then trim and return.
    /// </summary>
    public string GetNetworkNodeHostnameWithUnameN(IDataSource dataSource)
    {
        // The entry marker is written at Debug before anything can fail, so a trace shows which
        // probes ran even when they return null.
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetNetworkNodeHostnameWithUnameN");
        try
        {
            // The command result is kept as an object because the validator below inspects the
            // whole result, not just the text.
            var unameCommandResult = dataSource.RunCommand(NETWORK_NODE_NAME_WITH_UNAME_N_COMMAND);
            // Output is replaced in place before validation, so the validator, the log line and
            // the parser all see the same cleaned text rather than the raw output.
            unameCommandResult.Output = CommandHelper.CleanCommandResult(unameCommandResult.Output);
            // A rejected result throws, which skips the log line and the trim below and ends in
            // one of the catch blocks with a null return.
            this.systemCommandsValidator.ValidateUnameCommand(unameCommandResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Node hostname: {unameCommandResult.Output}");
            // The returned string is whatever ISystemParser.TrimTrailingNewline makes of the
            // cleaned output.
            return this.systemParser.TrimTrailingNewline(unameCommandResult.Output);
        }
        catch (LinuxException linuxEx)
        {
            // A LinuxException is logged at Debug, below the Error level used for other
            // exceptions. This catch has to stay ahead of the general Exception catch, because C#
            // rejects a catch clause that an earlier one already covers.
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            // Any other exception is logged at Error. Both paths return null, so this method never
            // throws to its caller and null means no value was obtained.
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Kernel name, logged as uname -s output. Same run, clean, validate and trim steps as the
    /// node-name lookup, with null on failure.
    /// </summary>
    public string GetKernelNameWithUnameS(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetKernelNameWithUnameS");
        try
        {
            var unameCommandResult = dataSource.RunCommand(KERNEL_NAME_WITH_UNAME_N_COMMAND);
            unameCommandResult.Output = CommandHelper.CleanCommandResult(unameCommandResult.Output);
            // All eight uname lookups use ValidateUnameCommand, so a change to that validator
            // affects every one of them.
            this.systemCommandsValidator.ValidateUnameCommand(unameCommandResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Kernel name from 'uname -s': {unameCommandResult.Output}");
            return this.systemParser.TrimTrailingNewline(unameCommandResult.Output);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Kernel release, logged as uname -r output. It goes through the same cleaning, validation and
    /// trim, and returns null on failure.
    /// </summary>
    public string GetKernelReleaseWithUnameR(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetKernelReleaseWithUnameR");
        try
        {
            var unameCommandResult = dataSource.RunCommand(KERNEL_RELEASE_WITH_UNAME_R_COMMAND);
            unameCommandResult.Output = CommandHelper.CleanCommandResult(unameCommandResult.Output);
            this.systemCommandsValidator.ValidateUnameCommand(unameCommandResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Kernel release from 'uname -r': {unameCommandResult.Output}");
            return this.systemParser.TrimTrailingNewline(unameCommandResult.Output);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Kernel version string, logged as uname -v output. It is passed through the same trim as the
    /// other uname lookups and is not parsed further here.
    /// </summary>
    public string GetKernelVersionWithUnameV(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetKernelVersionWithUnameV");
        try
        {
            var unameCommandResult = dataSource.RunCommand(KERNEL_VERSION_WITH_UNAME_V_COMMAND);
            unameCommandResult.Output = CommandHelper.CleanCommandResult(unameCommandResult.Output);
            this.systemCommandsValidator.ValidateUnameCommand(unameCommandResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Kernel version from 'uname -v': {unameCommandResult.Output}");
            return this.systemParser.TrimTrailingNewline(unameCommandResult.Output);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Machine hardware name, logged as uname -m output. The entry marker here reads
    /// GetMachineHardwareName, so search the log for that label.
    /// </summary>
    public string GetMachineHardwareNameWithUnameM(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetMachineHardwareName");
        try
        {
            var unameCommandResult = dataSource.RunCommand(MACHINE_HARDWARE_NAME_WITH_UNAME_M_COMMAND);
            unameCommandResult.Output = CommandHelper.CleanCommandResult(unameCommandResult.Output);
            this.systemCommandsValidator.ValidateUnameCommand(unameCommandResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Machine hardware name from 'uname -m': {unameCommandResult.Output}");
            return this.systemParser.TrimTrailingNewline(unameCommandResult.Output);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Processor type, logged as uname -p output. It follows the same steps and returns null on
    /// failure.
    /// </summary>
    public string GetProcessorTypeWithUnameP(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetProcessorTypeWithUnameP");
        try
        {
            var unameCommandResult = dataSource.RunCommand(UNAME_P_COMMAND);
            unameCommandResult.Output = CommandHelper.CleanCommandResult(unameCommandResult.Output);
            this.systemCommandsValidator.ValidateUnameCommand(unameCommandResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Processor type from 'uname -p': {unameCommandResult.Output}");
            return this.systemParser.TrimTrailingNewline(unameCommandResult.Output);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Hardware platform, logged as uname -i output. It follows the same steps and returns null on
    /// failure.
    /// </summary>
    public string GetHardwarePlatformWithUnameI(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetHardwarePlatformWithUnameI");
        try
        {
            var unameCommandResult = dataSource.RunCommand(UNAME_I_COMMAND);
            unameCommandResult.Output = CommandHelper.CleanCommandResult(unameCommandResult.Output);
            this.systemCommandsValidator.ValidateUnameCommand(unameCommandResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Hardware platform from 'uname -i': {unameCommandResult.Output}");
            return this.systemParser.TrimTrailingNewline(unameCommandResult.Output);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Operating system name, logged as uname -o output. It shares the validator and the trim step
    /// with the other seven uname lookups.
    /// </summary>
    public string GetOperatingSystemWithUnameO(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetOperatingSystemWithUnameO");
        try
        {
            var unameCommandResult = dataSource.RunCommand(OPERATING_SYSTEM_WITH_UNAME_O_COMMAND);
            unameCommandResult.Output = CommandHelper.CleanCommandResult(unameCommandResult.Output);
            this.systemCommandsValidator.ValidateUnameCommand(unameCommandResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Operating system from 'uname -o': {unameCommandResult.Output}");
            return this.systemParser.TrimTrailingNewline(unameCommandResult.Output);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Reads /etc/version and returns the version the parser extracts from it, or null. Unlike the
    /// uname lookups, only the cleaned text is validated, through CommandHelper.ValidateResult,
    /// rather than the full result object through ISystemCommandsValidator.
    /// </summary>
    public string GetVersionWithCatEtcVersion(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetVersionWithCatEtcVersion");
        try
        {
            // Output is cleaned straight away and the result object is not kept, so only the text
            // is available for the check and the log.
            var unameCommandResult = CommandHelper.CleanCommandResult(dataSource.RunCommand(VERSION_WITH_CAT_ETC_VERSION_COMMAND).Output);
            CommandHelper.ValidateResult(unameCommandResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Cat /etc/version output: {unameCommandResult}");
            // A value of the kind returned here is what GetOsReleaseWithCatEtcRelease and
            // GetOsReleaseWithHostnamectl take as versionFromCatEtcVersion.
            return this.systemParser.ParseVersionFromCatEtcVersion(unameCommandResult);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Builds an OS release string from /etc/release and passes versionFromCatEtcVersion to the
    /// parser as extra input. This method does not check that argument, so a null version reaches
    /// ParseOsReleaseFromCatEtcRelease unchanged.
    /// </summary>
    public string GetOsReleaseWithCatEtcRelease(IDataSource dataSource, string versionFromCatEtcVersion)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetOsReleaseWithCatEtcRelease");
        try
        {
            var catEtcReleaseResult = dataSource.RunCommand(OS_RELEASE_WITH_CAT_ETC_RELEASE_COMMAND);
            catEtcReleaseResult.Output = CommandHelper.CleanCommandResult(catEtcReleaseResult.Output);
            // ValidateCatEtcReleaseCommand is a check specific to this file's result, separate
            // from the uname validator.
            this.systemCommandsValidator.ValidateCatEtcReleaseCommand(catEtcReleaseResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Cat /etc/release output: {catEtcReleaseResult.Output}");
            return this.systemParser.ParseOsReleaseFromCatEtcRelease(catEtcReleaseResult.Output, versionFromCatEtcVersion);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Returns the cleaned contents of /etc/redhat-release as they are. There is no parser call and
    /// no TrimTrailingNewline, so whatever formatting CleanCommandResult leaves in place goes back
    /// to the caller.
    /// </summary>
    public string GetOsReleaseWithCatEtcRedhatRelease(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetOsReleaseWithCatEtcRedhatRelease");
        try
        {
            var rhReleaseResult = dataSource.RunCommand(OS_RELEASE_WITH_CAT_ETC_REDHAT_RELEASE_COMMAND);
            rhReleaseResult.Output = CommandHelper.CleanCommandResult(rhReleaseResult.Output);
            // Validated as a whole result by its own validator method before the text is returned.
            this.systemCommandsValidator.ValidateCatEtcRedhatReleaseCommand(rhReleaseResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Cat /etc/redhat-release: {rhReleaseResult.Output}");
            return rhReleaseResult.Output;
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// OS release parsed from hostnamectl output. The optional versionFromCatEtcVersion goes to the
    /// parser untouched, as in the /etc/release lookup.
    /// </summary>
    public string GetOsReleaseWithHostnamectl(IDataSource dataSource, string versionFromCatEtcVersion)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetOsReleaseWithHostnamectl");
        try
        {
            var hostnamectlResult = dataSource.RunCommand(OS_RELEASE_WITH_HOSTNAMECTL_COMMAND);
            hostnamectlResult.Output = CommandHelper.CleanCommandResult(hostnamectlResult.Output);
            // ValidateHostnamectlCommand must accept the cleaned result before
            // ParseOsReleaseFromHostnamectl runs.
            this.systemCommandsValidator.ValidateHostnamectlCommand(hostnamectlResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Hostnamectl output: {hostnamectlResult.Output}");
            return this.systemParser.ParseOsReleaseFromHostnamectl(hostnamectlResult.Output, versionFromCatEtcVersion);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// OS release from oslevel -r output. It uses text-only validation, as in
    /// GetVersionWithCatEtcVersion, and then its own parser.
    /// </summary>
    public string GetOsReleaseWithOslevelR(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetOsReleaseWithOslevelR");
        try
        {
            var oslevelrOutput = CommandHelper.CleanCommandResult(dataSource.RunCommand(OS_RELEASE_WITH_OSLEVELR_COMMAND).Output);
            CommandHelper.ValidateResult(oslevelrOutput);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Oslevel -r output: {oslevelrOutput}");
            return this.systemParser.ParseOsReleaseFromOslevelR(oslevelrOutput);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Reports whether HAL can be queried. There is no try/catch here, so any exception from
    /// halCommandsCommon propagates to the caller instead of becoming false. The entry marker is at
    /// Info rather than Debug.
    /// </summary>
    public bool IsHalAvailable(IDataSource dataSource)
    {
        Logger.LogSection(LogSection.NetScan, LogLevel.Info, "IsHalAvailable");
        return this.halCommandsCommon.IsHalAvailable(dataSource);
    }

    /// <summary>
    /// Returns the trimmed system UDI from lshal, or null on failure. GetPcManufacturerWithHal,
    /// GetModelWithHal and GetSerialWithHal take a UDI string of this kind as systemUdi. This
    /// method writes no entry marker, so only its output line or error line appears in the log.
    /// </summary>
    public string GetSystemUdiFromHal(IDataSource dataSource)
    {
        try
        {
            // The output of LSHAL_UDI_COMMAND is cleaned and then validated as text only.
            var lshalUdiResult = CommandHelper.CleanCommandResult(dataSource.RunCommand(LSHAL_UDI_COMMAND).Output);
            CommandHelper.ValidateResult(lshalUdiResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Lshal output: {lshalUdiResult}");
            return this.systemParser.TrimTrailingNewline(lshalUdiResult);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Reads the system.board.vendor property for the given UDI through lshal and returns it
    /// trimmed, or null on failure.
    /// </summary>
    public string GetPcManufacturerWithHal(IDataSource dataSource, string systemUdi)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetPcManufacturerWithHal");
        try
        {
            // The UDI goes through QuoteShellArgument so it reaches lshal as one single-quoted
            // word. For a UDI of /org/x the command becomes LSHAL_COMMAND --udi '/org/x'
            // --show-property system.board.vendor. A null UDI becomes '' rather than disappearing
            // from the command line.
            var manufacturerResult = CommandHelper.CleanCommandResult(dataSource.RunCommand($"{LSHAL_COMMAND} --udi {QuoteShellArgument(systemUdi)} --show-property system.board.vendor").Output);
            CommandHelper.ValidateResult(manufacturerResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Vendor output: {manufacturerResult}");
            return this.systemParser.TrimTrailingNewline(manufacturerResult);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Same lshal property query as the vendor lookup, but for system.product, returned trimmed as
    /// the model.
    /// </summary>
    public string GetModelWithHal(IDataSource dataSource, string systemUdi)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetModelWithHal");
        try
        {
            var modelResult = CommandHelper.CleanCommandResult(dataSource.RunCommand($"{LSHAL_COMMAND} --udi {QuoteShellArgument(systemUdi)} --show-property system.product").Output);
            CommandHelper.ValidateResult(modelResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"System product from HAL: {modelResult}");
            return this.systemParser.TrimTrailingNewline(modelResult);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Model parsed from prtconf text obtained through prtconfCommandCommon. This method applies no
    /// clean or validate step; the helper's text is logged and parsed as returned.
    /// </summary>
    public string GetModelWithPrtconf(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetModelWithPrtconf");
        try
        {
            // If the helper throws, the failure lands in the catch blocks below and the model is
            // null.
            var prtconfOutput = this.prtconfCommandCommon.GetPrtconfData(dataSource);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Prtconf output: {prtconfOutput}");
            return this.systemParser.ParseModelFromPrtconf(prtconfOutput);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Same as GetModelWithPrtconf but through GetUsrSbinPrtconfData. Both feed
    /// ParseModelFromPrtconf, so they differ only in how the helper fetches the text.
    /// </summary>
    public string GetModelWithUsrSbinPrtconf(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetModelWithUsrSbinPrtconf");
        try
        {
            var prtconfOutput = this.prtconfCommandCommon.GetUsrSbinPrtconfData(dataSource);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"/usr/sbin/prtconf output: {prtconfOutput}");
            return this.systemParser.ParseModelFromPrtconf(prtconfOutput);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Model from prtdiag -v output. The full result is validated with ValidatePrtdiagVCommand
    /// before ParseModelFromPrtdiagV runs.
    /// </summary>
    public string GetModelWithPrtdiagV(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetModelWithPrtdiagV");
        try
        {
            var prtdiagVResult = dataSource.RunCommand(MODEL_WITH_PRTDIAG_V_COMMAND);
            prtdiagVResult.Output = CommandHelper.CleanCommandResult(prtdiagVResult.Output);
            this.systemCommandsValidator.ValidatePrtdiagVCommand(prtdiagVResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Prtdiag -v output: {prtdiagVResult.Output}");
            return this.systemParser.ParseModelFromPrtdiagV(prtdiagVResult.Output);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// The /usr/sbin/prtdiag -v variant. It has its own validator method,
    /// ValidateUsrSbinPrtdiagVCommand, but shares its parser with GetModelWithPrtdiagV.
    /// </summary>
    public string GetModelWithUsrSbinPrtdiagV(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetModelWithUsrSbinPrtdiagV");
        try
        {
            var prtdiagVResult = dataSource.RunCommand(MODEL_WITH_USR_SBIN_PRTDIAG_V_COMMAND);
            prtdiagVResult.Output = CommandHelper.CleanCommandResult(prtdiagVResult.Output);
            this.systemCommandsValidator.ValidateUsrSbinPrtdiagVCommand(prtdiagVResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"/usr/sbin/prtdiag -v output: {prtdiagVResult.Output}");
            return this.systemParser.ParseModelFromPrtdiagV(prtdiagVResult.Output);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Model from machinfo text supplied by machinfoCommandCommon, parsed by
    /// ParseModelFromUsrContribBinMachInfo with no further cleaning here.
    /// </summary>
    public string GetModelWithUsrContribBinMachinfo(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetModelWithUsrContribBinMachinfo");
        try
        {
            var machinfoOutput = this.machinfoCommandCommon.GetUsrContribBinMachinfoData(dataSource);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"/usr/contrib/bin/machinfo output: {machinfoOutput}");
            return this.systemParser.ParseModelFromUsrContribBinMachInfo(machinfoOutput);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Chassis serial for a UDI via lshal --show-property system.chassis.serial. The UDI is
    /// single-quoted by QuoteShellArgument, as in the vendor and model lookups.
    /// </summary>
    public string GetSerialWithHal(IDataSource dataSource, string systemUdi)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetSerialWithHal");
        try
        {
            var serialResult = CommandHelper.CleanCommandResult(dataSource.RunCommand($"{LSHAL_COMMAND} --udi {QuoteShellArgument(systemUdi)} --show-property system.chassis.serial").Output);
            CommandHelper.ValidateResult(serialResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"System chassis.serial output: {serialResult}");
            return this.systemParser.TrimTrailingNewline(serialResult);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Serial parsed from prtconf text. The same helper call feeds the model, memory and firmware
    /// lookups, each with its own parse method.
    /// </summary>
    public string GetSerialWithPrtconf(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetSerialWithPrtconf");
        try
        {
            var prtconfOutput = this.prtconfCommandCommon.GetPrtconfData(dataSource);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Prtconf output: {prtconfOutput}");
            return this.systemParser.ParseSerialFromPrtconf(prtconfOutput);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Serial lookup using the /usr/sbin/prtconf variant, with the same parser as
    /// GetSerialWithPrtconf.
    /// </summary>
    public string GetSerialWithUsrSbinPrtconf(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetSerialWithUsrSbinPrtconf");
        try
        {
            var prtconfOutput = this.prtconfCommandCommon.GetUsrSbinPrtconfData(dataSource);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"/usr/sbin/prtconf output: {prtconfOutput}");
            return this.systemParser.ParseSerialFromPrtconf(prtconfOutput);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Serial from the output of USR_SBIN_EEPROM_COMMAND. The output is cleaned, validated as text
    /// and parsed by ParseSerialFromUsrSbinEeprom.
    /// </summary>
    public string GetSerialWithUsrSbinEeprom(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetSerialWithUsrSbinEeprom");
        try
        {
            var eepromOutput = CommandHelper.CleanCommandResult(dataSource.RunCommand($"{USR_SBIN_EEPROM_COMMAND}").Output);
            CommandHelper.ValidateResult(eepromOutput);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Eeprom output: {eepromOutput}");
            return this.systemParser.ParseSerialFromUsrSbinEeprom(eepromOutput);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Serial from machinfo text, parsed by ParseSerialFromUsrContribBinMachinfo.
    /// </summary>
    public string GetSerialWithUsrContribBinMachinfo(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetSerialWithUsrContribBinMachinfo");
        try
        {
            var machinfoOutput = this.machinfoCommandCommon.GetUsrContribBinMachinfoData(dataSource);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"/usr/contrib/bin/machinfo output: {machinfoOutput}");
            return this.systemParser.ParseSerialFromUsrContribBinMachinfo(machinfoOutput);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Serial from the full lshal listing, with no UDI needed. The parser has to find the serial in
    /// the whole output, whereas GetSerialWithHal asks lshal for one property.
    /// </summary>
    public string GetSerialWithLshal(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetSerialWithLshal");
        try
        {
            var lshalOutput = CommandHelper.CleanCommandResult(dataSource.RunCommand(LSHAL_COMMAND).Output);
            CommandHelper.ValidateResult(lshalOutput);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Lshal output: {lshalOutput}");
            return this.systemParser.ParseSerialFromLshal(lshalOutput);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Serial from dmidecode, with the tool location passed in as dmidecodeCommandPath. It is
    /// trimmed on success and null on failure.
    /// </summary>
    public string GetSerialWithDmidecodeSysSerialNumber(IDataSource dataSource,
        string dmidecodeCommandPath)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetSerialWithDmidecodeSysSerialNumber");
        try
        {
            // The path and SYSTEM_SERIALNUMBER_COMMAND are joined directly, with no separator
            // added here. RunCommand gets true as its second argument, as it does in IsSudoUsable.
            var serialResult = CommandHelper.CleanCommandResult(dataSource.RunCommand(dmidecodeCommandPath + $"{SYSTEM_SERIALNUMBER_COMMAND}", true).Output);
            CommandHelper.ValidateResult(serialResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"SysSerialNumber Output: {serialResult}");
            return this.systemParser.TrimTrailingNewline(serialResult);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Total memory from /proc/meminfo, validated as a whole result by
    /// ValidateCatProcMeminfoCommand and parsed to a string. The entry marker reads
    /// GetProcMemInfoMemTotalKB.
    /// </summary>
    public string GetTotalMemoryWithCatProcMeminfo(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetProcMemInfoMemTotalKB");
        try
        {
            var catProcMeminfoResult = dataSource.RunCommand(TOTALMEMORY_WITH_CAT_PROC_MEMINFO_COMMAND);
            catProcMeminfoResult.Output = CommandHelper.CleanCommandResult(catProcMeminfoResult.Output);
            this.systemCommandsValidator.ValidateCatProcMeminfoCommand(catProcMeminfoResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Cat /proc/meminfo output: {catProcMeminfoResult.Output}");
            return this.systemParser.ParseTotalMemoryFromCatProcMeminfo(catProcMeminfoResult.Output);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Total memory from sysctl hw.physmem output, validated as text and parsed. The entry marker
    /// reads GetSysctlHwPhysmem.
    /// </summary>
    public string GetTotalMemoryWithSystctlHwPhysmem(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetSysctlHwPhysmem");
        try
        {
            var sysctlHwPhysmemResult = CommandHelper.CleanCommandResult(dataSource.RunCommand(TOTALMEMORY_WITH_SYSCTL_HW_PHYSMEM_COMMAND).Output);
            CommandHelper.ValidateResult(sysctlHwPhysmemResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Sysctl hw.physmem output: {sysctlHwPhysmemResult}");
            return this.systemParser.ParseTotalMemoryFromSystctlHwPhysmem(sysctlHwPhysmemResult);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Total memory parsed from prtconf text fetched through GetPrtconfData.
    /// </summary>
    public string GetTotalMemoryWithPrtconf(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetTotalMemoryWithPrtconf");
        try
        {
            var prtconfOutput = this.prtconfCommandCommon.GetPrtconfData(dataSource);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Prtconf output: {prtconfOutput}");
            return this.systemParser.ParseTotalMemoryFromPrtconf(prtconfOutput);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Total memory from the /usr/sbin/prtconf variant, using the same parser as
    /// GetTotalMemoryWithPrtconf.
    /// </summary>
    public string GetTotalMemoryWithUsrSbinPrtconf(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetTotalMemoryWithUsrSbinPrtconf");
        try
        {
            var prtconfOutput = this.prtconfCommandCommon.GetUsrSbinPrtconfData(dataSource);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"/usr/sbin/prtconf output: {prtconfOutput}");
            return this.systemParser.ParseTotalMemoryFromPrtconf(prtconfOutput);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Total memory from xl info output, cleaned and validated as text before
    /// ParseTotalMemoryFromXlInfo runs.
    /// </summary>
    public string GetTotalMemoryWithXlInfo(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetTotalMemoryWithXlInfo");
        try
        {
            var xlInfoOutput = CommandHelper.CleanCommandResult(dataSource.RunCommand(TOTALMEMORY_WITH_XL_INFO_COMMAND).Output);
            CommandHelper.ValidateResult(xlInfoOutput);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Xl info output: {xlInfoOutput}");
            return this.systemParser.ParseTotalMemoryFromXlInfo(xlInfoOutput);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Total memory from machinfo text, parsed by ParseTotalMemoryFromUsrContribBinMachinfo.
    /// </summary>
    public string GetTotalMemoryWithUsrContribBinMachinfo(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetTotalMemoryWithUsrContribBinMachinfo");
        try
        {
            var machinfoOutput = this.machinfoCommandCommon.GetUsrContribBinMachinfoData(dataSource);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"/usr/contrib/bin/machinfo output: {machinfoOutput}");
            return this.systemParser.ParseTotalMemoryFromUsrContribBinMachinfo(machinfoOutput);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Firmware details parsed from prtconf text by ParseFirmwareFromPrtconf.
    /// </summary>
    public string GetFirmwareWithPrtconf(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetFirmwareWithPrtconf");
        try
        {
            var prtconfOutput = this.prtconfCommandCommon.GetPrtconfData(dataSource);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Prtconf output: {prtconfOutput}");
            return this.systemParser.ParseFirmwareFromPrtconf(prtconfOutput);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Firmware lookup using the /usr/sbin/prtconf variant, with the same parser.
    /// </summary>
    public string GetFirmwareWithUsrSbinPrtconf(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetFirmwareWithUsrSbinPrtconf");
        try
        {
            var prtconfOutput = this.prtconfCommandCommon.GetUsrSbinPrtconfData(dataSource);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"/usr/sbin/prtconf output: {prtconfOutput}");
            return this.systemParser.ParseFirmwareFromPrtconf(prtconfOutput);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Fills an SmbiosCommandsSystemDto from SMBIOS system-type data, or returns null. The tool
    /// path and sudo flag come from smbiosCommandsInfo, and DmiType.System selects the record type
    /// for the shared helper.
    /// </summary>
    public SmbiosCommandsSystemDto GetSystemInfoWithSmbios(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetSystemInfoWithSmbios");
        try
        {
            // If smbiosCommandsInfo is null, the property reads here throw NullReferenceException.
            // The general catch turns that into a null result like any other failure.
            var smbiosOutput = this.smbiosCommandsCommon.GetSmbiosData(dataSource,
                                                                  smbiosCommandsInfo.SmbiosCommandPath,
                                                                  DmiType.System,
                                                                  smbiosCommandsInfo.RunAsSudo);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Smbios output: {smbiosOutput}");
            // The parser builds the DTO from the helper's text; this method neither cleans nor
            // validates that text itself.
            return this.systemParser.ParseAndUpdateSystemInfoFromSmbios(smbiosOutput);
        }
        catch (LinuxException linuxEx)
        {
            // Both catch paths here log at Debug and write only the innermost exception message,
            // without the prefix the other lookups use. Failures of this lookup therefore never
            // appear at Error level.
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                linuxEx.GetInnermostExceptionMessage());
            return null;
        }
        catch (Exception ex)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                ex.GetInnermostExceptionMessage());
            return null;
        }
    }

    /// <summary>
    /// Same helper call as GetSystemInfoWithSmbios, but with DmidecodeCommandPath and the
    /// dmidecode-specific parser. Failure handling matches: null, with Debug-only logging.
    /// </summary>
    public SmbiosCommandsSystemDto GetSystemInfoWithDmidecode(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetSystemInfoWithDmidecode");
        try
        {
            var smbiosOutput = this.smbiosCommandsCommon.GetSmbiosData(dataSource,
                                                                  smbiosCommandsInfo.DmidecodeCommandPath,
                                                                  DmiType.System,
                                                                  smbiosCommandsInfo.RunAsSudo);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Dmidecode output: {smbiosOutput}");
            return this.systemParser.ParseAndUpdateSystemInfoFromDmidecode(smbiosOutput);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                linuxEx.GetInnermostExceptionMessage());
            return null;
        }
        catch (Exception ex)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                ex.GetInnermostExceptionMessage());
            return null;
        }
    }

    /// <summary>
    /// Host name from HOSTNAME_WITH_HOSTNAME_COMMAND, validated as text and trimmed, or null on
    /// failure.
    /// </summary>
    public string GetHostnameWithHostname(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetHostnameWithHostname");
        try
        {
            var hostnameResult = CommandHelper.CleanCommandResult(dataSource.RunCommand(HOSTNAME_WITH_HOSTNAME_COMMAND).Output);
            CommandHelper.ValidateResult(hostnameResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Hostname: {hostnameResult}");
            return this.systemParser.TrimTrailingNewline(hostnameResult);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return null;
        }
    }

    /// <summary>
    /// Uptime parsed from /proc/uptime into a long. Failures return 0 rather than null because the
    /// return type is a value type, so a caller cannot tell a failed read from a parsed 0 by the
    /// value alone.
    /// </summary>
    public long GetUptimeWithCatProcUptime(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetUptimeWithCatProcUptime");
        try
        {
            var uptimeResult = dataSource.RunCommand(UPTIME_WITH_CAT_PROC_UPTIME_COMMAND);
            uptimeResult.Output = CommandHelper.CleanCommandResult(uptimeResult.Output);
            // ValidateCatProcUptimeCommand must accept the cleaned result before parsing.
            this.systemCommandsValidator.ValidateCatProcUptimeCommand(uptimeResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Cat /proc/uptime output: {uptimeResult.Output}");
            return this.systemParser.ParseUptimeFromCatProcUptime(uptimeResult.Output);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            // 0 stands for failure on both catch paths of this method.
            return 0;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return 0;
        }
    }

    /// <summary>
    /// Uptime from the uptime command, checked by ValidateUptimeCommand and parsed by
    /// ParseUptimeFromUptime. It returns 0 on failure, as the /proc/uptime lookup does.
    /// </summary>
    public long GetUptimeWithUptime(IDataSource dataSource)
    {
        Logger.LogSection(
            LogSection.NetScan,
            LogLevel.Debug,
            $"GetUptimeWithUptime");
        try
        {
            var uptimeResult = dataSource.RunCommand(UPTIME_WITH_UPTIME_COMMAND);
            uptimeResult.Output = CommandHelper.CleanCommandResult(uptimeResult.Output);
            this.systemCommandsValidator.ValidateUptimeCommand(uptimeResult);
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Uptime output: {uptimeResult.Output}");
            return this.systemParser.ParseUptimeFromUptime(uptimeResult.Output);
        }
        catch (LinuxException linuxEx)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Debug,
                $"Error occurred while trying to retrieve system information: {linuxEx.GetInnermostExceptionMessage()}");
            return 0;
        }
        catch (Exception exception)
        {
            Logger.LogSection(
                LogSection.NetScan,
                LogLevel.Error,
                $"Error occurred while trying to retrieve system information: {exception.GetInnermostExceptionMessage()}");
            return 0;
        }
    }

    /// <summary>
    /// Returns true when the cleaned output of TYPE_SUDO_COMMAND ends with SUDO_TYPE_RESULT, and
    /// otherwise throws LinuxCommandNotFoundException, so it never returns false. There is no
    /// try/catch, so errors from RunCommand also reach the caller.
    /// </summary>
    public bool IsSudoAvailable(IDataSource dataSource)
    {
        var sudoResult = CommandHelper.CleanCommandResult(dataSource.RunCommand(TYPE_SUDO_COMMAND).Output);
        // The blank check runs first, so Trim is never called on null. Trim then lets output
        // ending in SUDO_TYPE_RESULT plus a trailing newline or spaces still pass the EndsWith
        // test.
        if (!string.IsNullOrWhiteSpace(sudoResult) && sudoResult.Trim().EndsWith(SUDO_TYPE_RESULT))
        {
            return true;
        }
        // Execution reaches this throw when the output was blank or ended with something other
        // than SUDO_TYPE_RESULT.
        throw new LinuxCommandNotFoundException("Sudo command not found.");
    }

    /// <summary>
    /// Runs SUDO_COMMAND, a space, then SUDO_TEST_COMMAND, and lets ValidateSudoTest judge the
    /// cleaned result against dataSource.UserName. Success returns true. A rejection or a
    /// RunCommand error surfaces as an exception, since nothing here catches.
    /// </summary>
    public bool IsSudoUsable(IDataSource dataSource)
    {
        var sudoResult = dataSource.RunCommand($"{SUDO_COMMAND} {SUDO_TEST_COMMAND}", true);
        // Output is cleaned in place before validation, as in the uname lookups, so the validator
        // sees the cleaned text.
        sudoResult.Output = CommandHelper.CleanCommandResult(sudoResult.Output);

        this.systemCommandsValidator.ValidateSudoTest(sudoResult, dataSource.UserName);

        return true;
    }

    /// <summary>
    /// Wraps a value in single quotes so the shell takes spaces and other special characters inside
    /// it literally. Each embedded quote becomes '\'' which closes the quoted run, adds an escaped
    /// quote and reopens it: O'Brien becomes 'O'\''Brien'. Null becomes ''.
    /// </summary>
    private static string QuoteShellArgument(string value)
    {
        return "'" + (value ?? string.Empty).Replace("'", "'\\''") + "'";
    }
}
