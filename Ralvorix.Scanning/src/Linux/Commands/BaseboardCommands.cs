/*
 * Reads motherboard details as raw SMBIOS text and turns them into a LinuxBaseboard. Both methods
 * fetch through ISmbiosCommandsCommon with DmiType.Baseboard and log the raw text. They differ
 * only in which parser reads it: the SMBIOS-format parser or the dmidecode-format parser. Any
 * exception ends in a null result, with a LinuxException logged at Verbose level and anything else
 * at Error level.
 */
using System;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Commands.Common;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Exceptions;

namespace Ralvorix.Scanning.Linux.Commands;

public class BaseboardCommands(ISmbiosCommandsCommon? smbiosCommandsCommon, IBaseboardParser? baseboardParser) : IBaseboardCommands
{
    /// <summary>
    /// Both dependencies are required, and a null one makes construction throw.
    /// </summary>
    private readonly ISmbiosCommandsCommon smbiosCommandsCommon1 = smbiosCommandsCommon ?? throw new ArgumentNullException(nameof(smbiosCommandsCommon));
    private readonly IBaseboardParser baseboardParser1 = baseboardParser ?? throw new ArgumentException(nameof(baseboardParser));

    /// <summary>
    /// smbiosPath may be null and is passed on unchanged to GetSmbiosData.
    /// </summary>
    public LinuxBaseboard? GetBaseBoardWithSmbios(IDataSource dataSource, string? smbiosPath, bool useSudo)
    {
        Logger.LogSection(LogSection.LINUX_REGISTRYPARSING, LogLevel.Verbose, "Retrieving BaseBoard info with smpdecode:", LoggingType.Silent);
        try
        {
            var dmiData = smbiosCommandsCommon1.GetSmbiosData(dataSource, smbiosPath, DmiType.Baseboard, useSudo);
            Logger.LogSection(LogSection.LINUX_REGISTRYPARSING, LogLevel.Verbose, "RESULT: " + dmiData, LoggingType.Silent);
            // The raw text goes to the SMBIOS-format parser.
            return baseboardParser1.ParseBaseBoardFromSmbios(dmiData);
        }
        catch (LinuxException linuxException)
        {
            // A LinuxException is logged quietly at Verbose level, and null means no baseboard was
            // read.
            Logger.LogSection(LogSection.LINUX_REGISTRYPARSING, LogLevel.Verbose, linuxException.GetInnermostExceptionMessage(), LoggingType.Silent);
            return null;
        }
        catch (Exception exception)
        {
            // Any other failure is logged at Error level and also gives null.
            Logger.LogSection(LogSection.LINUX_REGISTRYPARSING, LogLevel.Error, exception.GetInnermostExceptionMessage(), LoggingType.Silent);
            return null;
        }
    }

    public LinuxBaseboard? GetBaseBoardWithDmidecode(IDataSource dataSource, string dmidecodePath, bool useSudo)
    {
        Logger.LogSection(LogSection.LINUX_REGISTRYPARSING, LogLevel.Verbose, "Retrieving BaseBoard info with dmidecode:", LoggingType.Silent);
        try
        {
            var dmiData = smbiosCommandsCommon1.GetSmbiosData(dataSource, dmidecodePath, DmiType.Baseboard, useSudo);
            Logger.LogSection(LogSection.LINUX_REGISTRYPARSING, LogLevel.Verbose, "RESULT: " + dmiData, LoggingType.Silent);
            // Same fetch as the SMBIOS variant, but read with the dmidecode-format parser.
            return baseboardParser1.ParseBaseBoardFromDemidecode(dmiData);
        }
        catch (LinuxException linuxException)
        {
            Logger.LogSection(LogSection.LINUX_REGISTRYPARSING, LogLevel.Verbose, linuxException.GetInnermostExceptionMessage(), LoggingType.Silent);
            return null;
        }
        catch (Exception exception)
        {
            Logger.LogSection(LogSection.LINUX_REGISTRYPARSING, LogLevel.Error, exception.GetInnermostExceptionMessage(), LoggingType.Silent);
            return null;
        }
    }
}
