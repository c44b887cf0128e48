/*
 * Reports whether lshal is available by running which lshal on the data source. It accepts only
 * output that starts with / and lacks not found, so /usr/sbin/lshal gives true.
 */
using Ralvorix.IScanning.Linux.Commands.Common;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Commands.Common;

public class HalCommandsCommon : IHalCommandsCommon
{
    public bool IsHalAvailable(IDataSource dataSource)
    {
        var which = dataSource.RunCommand("which lshal", false).Output;
        Logger.LogSection(LogSection.LINUX_REGISTRYPARSING, LogLevel.Normal, "Checking if hal exists: (" + which + ")", LoggingType.Silent); //returns path to the hal command
        return which.StartsWith("/") && !which.Contains("not found");
    }
}
