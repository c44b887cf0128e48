/*
 * Reads chassis (enclosure) information on Linux through one of two tools and turns the raw text
 * into a LinuxEnclosure. Both public methods follow the same steps: fetch DMI chassis data through
 * the injected SMBIOS helper, log the raw output, then hand it to the parser method for that tool.
 * Any exception is logged and swallowed, so callers get null instead of an exception and must
 * check for it.
 */
#nullable enable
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

public class EnclosureCommands : IEnclosureCommands
{
    private readonly ISmbiosCommandsCommon _smbiosCommandsCommon;
    private readonly IEnclosureParser _enclosureParser;

    public EnclosureCommands(ISmbiosCommandsCommon smbiosCommandsCommon, IEnclosureParser enclosureParser)
    {
        // A null dependency fails here, at construction, rather than as a NullReferenceException
        // during a scan.
        _smbiosCommandsCommon = smbiosCommandsCommon ?? throw new ArgumentNullException(nameof(smbiosCommandsCommon));
        _enclosureParser = enclosureParser ?? throw new ArgumentNullException(nameof(enclosureParser));
    }

    public LinuxEnclosure GetEnclosureWithSmbios(IDataSource dataSource, string smbiosPath, bool useSudo)
    {
        Logger.LogSection(LogSection.SCAN_PROFILE, LogLevel.INFO, "Using the SMBIOS command for Enclosure");
        try
        {
            // DmiType.CHASSIS limits the query to the enclosure record, and the given tool path is
            // passed through.
            string smbiosOutput = _smbiosCommandsCommon.GetSmbiosData(dataSource, smbiosPath, DmiType.CHASSIS, useSudo);
            Logger.LogSection(LogSection.SCAN_PROFILE, LogLevel.INFO, "RAW Enclosure Output: " + smbiosOutput);
            return _enclosureParser.ParseEnclosureFromSmbios(smbiosOutput);
        }
        catch (LinuxException e)
        {
            // A LinuxException is logged at INFO, while any other exception below is logged at
            // ERROR, and both paths return null.
            Logger.LogSection(LogSection.SCAN_PROFILE, LogLevel.INFO, e.GetInnermostExceptionMessage(string.Empty));
            // null! silences the nullable warning, because the declared return type is
            // non-nullable.
            return null!;
        }
        catch (Exception e)
        {
            Logger.LogSection(LogSection.SCAN_PROFILE, LogLevel.ERROR, e.GetInnermostExceptionMessage(string.Empty));
            return null!;
        }
    }

    public LinuxEnclosure GetEnclosureWithDmidecode(IDataSource dataSource, string dmidecodePath, bool useSudo)
    {
        Logger.LogSection(LogSection.SCAN_PROFILE, LogLevel.INFO, "Using the Dmidecode command for Enclosure");
        try
        {
            // The fetch is the same as in the SMBIOS variant but uses the dmidecode path, and only
            // the parser call differs.
            string smbiosOutput = _smbiosCommandsCommon.GetSmbiosData(dataSource, dmidecodePath, DmiType.CHASSIS, useSudo);
            Logger.LogSection(LogSection.SCAN_PROFILE, LogLevel.INFO, "RAW Enclosure Output: " + smbiosOutput);
            return _enclosureParser.ParseEnclosureFromDemidecode(smbiosOutput);
        }
        catch (LinuxException e)
        {
            Logger.LogSection(LogSection.SCAN_PROFILE, LogLevel.INFO, e.GetInnermostExceptionMessage(string.Empty));
            return null!;
        }
        catch (Exception e)
        {
            Logger.LogSection(LogSection.SCAN_PROFILE, LogLevel.ERROR, e.GetInnermostExceptionMessage(string.Empty));
            return null!;
        }
    }
}
