/*
 * Reads BIOS details into a LinuxBios by three routes. Two routes fetch SMBIOS text through
 * ISmbiosCommandsCommon with DmiType.Bios and read it with the SMBIOS-format or the
 * dmidecode-format parser. The AIX route runs lsmcode -A itself, cleans the output with
 * CommandHelper and checks it with the common validator before parsing. Each method returns null
 * on any exception and logs a LinuxException at Verbose level.
 */
using System;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Commands.Common;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.IScanning.Linux.Validators;
using Ralvorix.Scanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Exceptions;
using LinuxSection = Ralvorix.Service.Logging.LogSection;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Commands;

public class BiosCommands(ISmbiosCommandsCommon? smbiosCommandsCommon, IBiosParser? biosParser, ICommonCommandsValidator? commonCommandsValidator) : IBiosCommands
{
    /// <summary>
    /// All three dependencies are required, and a null one makes construction throw, even though
    /// only the lsmcode route uses the validator.
    /// </summary>
    private readonly ISmbiosCommandsCommon smbiosCommandsCommon1 = smbiosCommandsCommon ?? throw new ArgumentNullException(nameof(smbiosCommandsCommon));
    private readonly IBiosParser biosParser1 = biosParser ?? throw new ArgumentNullException(nameof(biosParser));
    private readonly ICommonCommandsValidator commonCommandsValidator1 = commonCommandsValidator ?? throw new ArgumentNullException(nameof(commonCommandsValidator));

    /// <summary>
    /// smbiosPath may be null and is passed on unchanged to GetSmbiosData.
    /// </summary>
    public LinuxBios? GetBiosWithSmbios(IDataSource dataSource, string? smbiosPath, bool useSudo)
    {
        Logger.LogSection(LinuxSection.LINUX_REGISTRYPARSING, LogLevel.Verbose, "Retrieving BIOS info with smpdecode:", LoggingType.Silent);
        try
        {
            var dmiData = smbiosCommandsCommon1.GetSmbiosData(dataSource, smbiosPath, DmiType.Bios, useSudo);
            Logger.LogSection(LinuxSection.LINUX_REGISTRYPARSING, LogLevel.Verbose, "RESULT: " + dmiData, LoggingType.Silent);
            return biosParser1.ParseBiosFromSmbios(dmiData);
        }
        catch (LinuxException linuxException)
        {
            Logger.LogSection(LinuxSection.LINUX_REGISTRYPARSING, LogLevel.Verbose, linuxException.GetInnermostExceptionMessage(), LoggingType.Silent);
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(LinuxSection.LINUX_REGISTRYPARSING, LogLevel.Error, exception.GetInnermostExceptionMessage(), LoggingType.Silent);
            return null;
        }
    }

    public LinuxBios? GetAixBiosWithLsmcode(IDataSource dataSource)
    {
        Logger.LogSection(LinuxSection.LINUX_REGISTRYPARSING, LogLevel.Verbose, "Retrieving BIOS info with lsmcode:", LoggingType.Silent);
        try
        {
            var lsmcodeResult = dataSource.RunCommand("lsmcode -A", false);
            // Leading lines starting with ^D or [ are dropped, and empty output becomes null,
            // before any check runs.
            lsmcodeResult.Output = CommandHelper.CleanCommandResult(lsmcodeResult.Output);
            // The output checks run before the status-code check, all on the cleaned text, so a
            // dropped leading line cannot trip them.
            commonCommandsValidator1.ValidateCommandHasEmptyResult(lsmcodeResult.Output);
            commonCommandsValidator1.ValidateCommandNotFound(lsmcodeResult.Output);
            commonCommandsValidator1.ValidateStatusCode(lsmcodeResult.StatusCode);
            Logger.LogSection(LinuxSection.LINUX_REGISTRYPARSING, LogLevel.Verbose, "RESULT: " + lsmcodeResult.Output, LoggingType.Silent);
            // Parsing is reached only when none of the three validators threw.
            return biosParser1.ParseAixBiosFromLsmcode(lsmcodeResult.Output);
        }
        catch (LinuxException linuxException)
        {
            // A LinuxException is logged at Verbose level and null is returned.
            Logger.LogSection(LinuxSection.LINUX_REGISTRYPARSING, LogLevel.Verbose, linuxException.GetInnermostExceptionMessage(), LoggingType.Silent);
            return null;
        }
        catch (Exception exception)
        {
            // Any other failure is logged at Error level and also returns null.
            Logger.LogSection(LinuxSection.LINUX_REGISTRYPARSING, LogLevel.Error, exception.GetInnermostExceptionMessage(), LoggingType.Silent);
            return null;
        }
    }

    public LinuxBios? GetBiosWithDmidecode(IDataSource dataSource, string dmidecodePath, bool useSudo)
    {
        Logger.LogSection(LinuxSection.LINUX_REGISTRYPARSING, LogLevel.Verbose, "Retrieving BIOS info with dmidecode:", LoggingType.Silent);
        try
        {
            var dmiData = smbiosCommandsCommon1.GetSmbiosData(dataSource, dmidecodePath, DmiType.Bios, useSudo);
            Logger.LogSection(LinuxSection.LINUX_REGISTRYPARSING, LogLevel.Verbose, "RESULT: " + dmiData, LoggingType.Silent);
            // Same fetch as GetBiosWithSmbios, but read with the dmidecode-format parser.
            return biosParser1.ParseBiosFromDemidecode(dmiData);
        }
        catch (LinuxException linuxException)
        {
            Logger.LogSection(LinuxSection.LINUX_REGISTRYPARSING, LogLevel.Verbose, linuxException.GetInnermostExceptionMessage(), LoggingType.Silent);
            return null;
        }
        catch (Exception exception)
        {
            // In this method other exceptions are also logged at Verbose level rather than Error.
            Logger.LogSection(LinuxSection.LINUX_REGISTRYPARSING, LogLevel.Verbose, exception.GetInnermostExceptionMessage(), LoggingType.Silent);
            return null;
        }
    }
}
